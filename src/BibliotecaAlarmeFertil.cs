/*
 * Holds one alarm record: a name, an alarm identity, a coarse timestamp, a 2D position and a float
 * value. The PropertyChanged attribute has the property setters woven to raise change
 * notifications, so listeners hear of updates made through Alterar or by setting a property
 * directly. ToString turns four of the fields into a one-line summary.
 */
using PropertyChanged;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Mathematics.Model.TimeDate;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    /// <summary>
    /// PropertyChanged.Fody weaves each auto-property setter to raise PropertyChanged through the
    /// event declared on this class.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class BibliotecaAlarmeFertil : System.ComponentModel.INotifyPropertyChanged
    {
        public BibliotecaAlarmeFertil(
            string nome,
            IdentidadeAlarme identidadeAlarme,
            CoarseSolribexEpochDateTime dataHoraAlarme,
            Position2D posicao,
            float valor)
        {
            this.Nome = nome;
            this.IdentidadeAlarme = identidadeAlarme;
            this.DataHoraAlarme = dataHoraAlarme;
            this.Posicao = posicao;
            this.Valor = valor;
            
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(this.Nome)));
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(this.IdentidadeAlarme)));
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(this.DataHoraAlarme)));
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(this.Posicao)));
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(this.Valor)));
        }

        /// <summary>
        /// Parameterless form builds a complete placeholder alarm, with no reference left null,
        /// stamped with the time of construction.
        /// </summary>
        public BibliotecaAlarmeFertil()
        {
            this.Nome = "ALARME";
            this.IdentidadeAlarme = new IdentidadeAlarme();
            this.DataHoraAlarme = CoarseSolribexEpochDateTime.Now;
            this.Posicao = Position2D.Zero;
            this.Valor = 0;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public string Nome { get; set; }

        public IdentidadeAlarme IdentidadeAlarme { get; set; }

        public CoarseSolribexEpochDateTime DataHoraAlarme { get; set; }

        public Position2D Posicao { get; set; }

        public float Valor { get; set; }

        /// <summary>
        /// Overwrites all five values on the existing instance, so listeners already attached to it
        /// stay attached; each assignment goes through a woven setter.
        /// </summary>
        public void Alterar(string nome, IdentidadeAlarme identidadeAlarme, CoarseSolribexEpochDateTime dataHoraAlarme, Position2D posicao, float valor)
        {
            this.Nome = nome;
            this.IdentidadeAlarme = identidadeAlarme;
            this.DataHoraAlarme = dataHoraAlarme;
            this.Posicao = posicao;
            this.Valor = valor;
        }

        /// <summary>
        /// IdentidadeAlarme is left out of the text, and values use the current culture, so a Valor
        /// of 2.5 prints as 2,5 under a culture that uses comma decimals.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                "{0} - {1} - {2} - {3}",
                this.Nome,
                this.DataHoraAlarme,
                this.Posicao,
                this.Valor);
        }
    }
}
