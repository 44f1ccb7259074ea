/*
 * Drives the fertilization application's presentation model. It forwards thirteen presenter
 * factories, each tied by position to one fertilization configuration type, to the generic base
 * model. When a run starts, it finishes the base startup and then fetches or creates the
 * application-device record for the session's device through the bus. If that fails, it shows a
 * dialog and navigates back. Otherwise it stores the record, which raises a change notification,
 * and initializes the configuration from the record's default value.
 */
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.Aplicativos;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.Aplicativos;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.DispositivoAplicativos;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Aplicativos.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    /// <summary>
    /// Each type parameter TConfigN is paired by position with constructor argument fabricaN, so
    /// reordering either list breaks that pairing.
    /// </summary>
    public abstract class AplicativoFertil<
            TConfig0,
            TConfig1,
            TConfig2,
            TConfig3,
            TConfig4,
            TConfig5,
            TConfig6,
            TConfig7,
            TConfig8,
            TConfig9,
            TConfig10,
            TConfig11,
            TConfig12> : ModeloApresentacaoAplicativo<
            TConfig0,
            TConfig1,
            TConfig2,
            TConfig3,
            TConfig4,
            TConfig5,
            TConfig6,
            TConfig7,
            TConfig8,
            TConfig9,
            TConfig10,
            TConfig11,
            TConfig12>
        where TConfig0 : FertilNenhum
        where TConfig1 : FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoNenhum
        where TConfig2 : FertilMotorEletricoUmProdutoPulverizacaoNenhumVeiculoNenhum
        where TConfig3 : FertilSimulado
        where TConfig4 : FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoGuia
        where TConfig5 : FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoGuia
        where TConfig6 : FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoNenhum
        where TConfig7 : FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoGuia
        where TConfig8 : FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoNenhum
        where TConfig9 : FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoGuia
        where TConfig10 : FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoNenhum
        where TConfig11 : FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoGuia
        where TConfig12 : FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoNenhum
    {


        // The base receives the synchronization context before the navigation controller, the
        // reverse of this constructor's order, and eighteen trailing nulls fill its remaining
        // parameters after the thirteen factories.
        protected AplicativoFertil(Bus bus,
                                   MessageDialog messageDialog,
                                   NavigationController navigationController,
                                   SynchronizationContext? synchronizatonContext,
                                   Factory<PresenterBase<TConfig0, SessaoDoDispositivo, Void>> fabrica0,
                                   Factory<PresenterBase<TConfig1, SessaoDoDispositivo, Void>> fabrica1,
                                   Factory<PresenterBase<TConfig2, SessaoDoDispositivo, Void>> fabrica2,
                                   Factory<PresenterBase<TConfig3, SessaoDoDispositivo, Void>> fabrica3,
                                   Factory<PresenterBase<TConfig4, SessaoDoDispositivo, Void>> fabrica4,
                                   Factory<PresenterBase<TConfig5, SessaoDoDispositivo, Void>> fabrica5,
                                   Factory<PresenterBase<TConfig6, SessaoDoDispositivo, Void>> fabrica6,
                                   Factory<PresenterBase<TConfig7, SessaoDoDispositivo, Void>> fabrica7,
                                   Factory<PresenterBase<TConfig8, SessaoDoDispositivo, Void>> fabrica8,
                                   Factory<PresenterBase<TConfig9, SessaoDoDispositivo, Void>> fabrica9,
                                   Factory<PresenterBase<TConfig10, SessaoDoDispositivo, Void>> fabrica10,
                                   Factory<PresenterBase<TConfig11, SessaoDoDispositivo, Void>> fabrica11,
                                   Factory<PresenterBase<TConfig12, SessaoDoDispositivo, Void>> fabrica12) :
        base(bus,
             messageDialog,
             synchronizatonContext,
             navigationController,
             fabrica0,
             fabrica1,
             fabrica2,
             fabrica3,
             fabrica4,
             fabrica5,
             fabrica6,
             fabrica7,
             fabrica8,
             fabrica9,
             fabrica10,
             fabrica11,
             fabrica12,
             null,
             null,
             null,
             null,
             null,
             null,
             null,
             null,
             null,
             null,
             null,
             null,
             null,
             null,
             null,
             null,
             null,
             null)
        {
            // The property starts with an empty record, assigned through the setter, so it holds a
            // value before OnRunStarting replaces it with the stored one.
            DispositivoAplicativo = new DispositivoAplicativo<ParametrosAplicativoFertilizacao>();
        }

        #region ConcreteValue
        // The identity is fixed for every closed form of this class, whatever the type arguments.
        public override IdentidadeAplicativo IdentidadeAplicativo { get => FabricaIdentidadeAplicativo.Fertilizacao; }

        // Backing field, written only by the DispositivoAplicativo setter.
        private DispositivoAplicativo<ParametrosAplicativoFertilizacao> ct;
        public DispositivoAplicativo<ParametrosAplicativoFertilizacao> DispositivoAplicativo
        {
            get => ct;
            private set
            {
                // The equality guard skips the notification when the same value is assigned again,
                // using the type's == operator.
                if (DispositivoAplicativo == value) { return; }
                ct = value;
                OnPropertyChanged(nameof(DispositivoAplicativo));
            }
        }


        protected override async Task OnRunStarting(Void input)
        {
            // The base startup must finish before this method reads SessaoDoDispositivo and
            // requests the device record.
            await base.OnRunStarting(input).WithSync();

            // The session's device identity is passed as both arguments, and the result carries
            // either the record or a warning.
            var resultadoDispositivoAplicativo = await RepositorioDispositivoAplicativoFertilizacao.ObterOuInicializar(Bus, SessaoDoDispositivo.Identidade.IdentidadeDispositivo, SessaoDoDispositivo.Identidade.IdentidadeDispositivo).WithSync();

            // On failure, the out warning, not the record, holds the content that the dialog
            // shows.
            if (!resultadoDispositivoAplicativo.TryGetValue(out var dispositivoAplicativo, out var avisoDispositivoAplicativo))
            {
                await MessageDialog.ShowAsync("Dispositivo Aplicativo Nao Dadastrado", avisoDispositivoAplicativo.ToString()).WithSync();
                // The early return after navigating back leaves the property and configuration
                // untouched, so no initialization runs against a missing record.
                VoltarComBackButtonPress();
                return;
            }

            // Assigning the fetched record raises the property-change notification, unless it is
            // equal to the current value.
            DispositivoAplicativo = dispositivoAplicativo;

            // Configuration starts from the record's default configuration and can only run once
            // the record has been stored just above.
            await InicializarConfiguracao(DispositivoAplicativo.ConfiguracaoPadrao.Valor).WithSync();
        }
        #endregion
    }
}
