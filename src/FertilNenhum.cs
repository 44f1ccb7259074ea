/*
 * Represents the fertilizer application configuration built on the Nenhum fertilizer, spraying and
 * vehicle models. The constructor passes these models to ConfiguracaoFertil and keeps them. Every
 * request to show a configuration page finishes at once without navigating.
 */
#region Bibliotecas

using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
using Solribex.Presentation.View;
using System.Threading;
using System.Threading.Tasks;

#endregion

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    public class FertilNenhum : ConfiguracaoFertil
    {
        #region Construtores

        public FertilNenhum
        (
            Bus bus,
            MessageDialog messageDialog,
            SynchronizationContext synchronizationContext,
            NavigationController navigationController,

            ModeloAplicacaoControladorFertilNenhum fertil,
            ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao,
            ModeloAplicacaoControladorVeiculoNenhum veiculo
        ) :
            base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
        {
            // The models are kept with their concrete types as public properties, although no
            // method in this class reads them.
            ModeloAplicacaoControladorFertilNenhum = fertil;
            ModeloAplicacaoControladorPulverizacaoNenhum = pulverizacao;
            ModeloAplicacaoControladorVeiculoNenhum = veiculo;
        }

        #endregion

        #region Propriedades

        public ModeloAplicacaoControladorFertilNenhum ModeloAplicacaoControladorFertilNenhum { get; }

        public ModeloAplicacaoControladorPulverizacaoNenhum ModeloAplicacaoControladorPulverizacaoNenhum { get; }

        public ModeloAplicacaoControladorVeiculoNenhum ModeloAplicacaoControladorVeiculoNenhum { get; }

        /// <summary>
        /// Uses identity number 0, where the other configuration classes shown use 7 and 29.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 0);

        #endregion

        #region Métodos

        /// <summary>
        /// Returns the already completed Task.CompletedTask, so awaiting callers continue at once.
        /// Because no presenter is ever created, the class holds no factories and does not override
        /// Dispose.
        /// </summary>
        protected override Task TarefaExibirConfiguracaoFertil() => Task.CompletedTask;

        protected override Task TarefaExibirConfiguracaoPulverizacao() => Task.CompletedTask;

        protected override Task TarefaExibirConfiguracaoVeiculo() => Task.CompletedTask;

        #endregion
    }
}
