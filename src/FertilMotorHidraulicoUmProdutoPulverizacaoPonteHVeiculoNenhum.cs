/*
 * Links ModeloAplicacaoControladorFertilMotorHidraulico,
 * ModeloAplicacaoControladorPulverizacaoPonteH and ModeloAplicacaoControladorVeiculoNenhum to
 * their configuration screens through ConfiguracaoFertil. Construction forwards the services and
 * controllers to the base and saves a factory for each screen. A screen's presenter is made on the
 * first call to its TarefaExibir override and kept in a field. Each call pushes that presenter on
 * NavigationController with the related controller's Identidade. Dispose tears down the base and
 * then the presenters that were made. The configuration identity is IdentidadeAplicativo paired
 * with 10.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    /// <summary>
    /// The class adds nothing public beyond the three typed controller properties. Its behaviour is
    /// in the overrides ConfiguracaoFertil calls.
    /// </summary>
    public class FertilMotorHidraulicoUmProdutoPulverizacaoPonteHVeiculoNenhum :
        ConfiguracaoFertil
    {
        /// <summary>
        /// The factories are consulted only when a screen's presenter field is still default.
        /// </summary>
        readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;
        readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
        readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;
        /// <summary>
        /// These fields start null and are filled one by one as screens are shown. Every non-null
        /// one is disposed with this object.
        /// </summary>
        PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void> configuracaoFertil;
        PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Void> configuracaoPulverizacao;
        PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void> configuracaoVeiculo;

        /// <summary>
        /// The controllers reach the base unchanged and are kept again here with their concrete
        /// types for the push methods. The factories are only stored.
        /// </summary>
        public FertilMotorHidraulicoUmProdutoPulverizacaoPonteHVeiculoNenhum(
            Bus bus,
            MessageDialog messageDialog,
            SynchronizationContext synchronizationContext,
            NavigationController navigationController,
            ModeloAplicacaoControladorFertilMotorHidraulico fertil,
            ModeloAplicacaoControladorPulverizacaoPonteH pulverizacao,
            ModeloAplicacaoControladorVeiculoNenhum veiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo) :
                base(
                    bus,
                    messageDialog,
                    synchronizationContext,
                    navigationController,
                    fertil,
                    pulverizacao,
                    veiculo)
        {
            ModeloAplicacaoControladorFertilMotorHidraulico = fertil;
            ModeloAplicacaoControladorPulverizacaoPonteH = pulverizacao;
            // The vehicle property takes the VeiculoNenhum controller, whose Identidade is pushed
            // with the vehicle screen.
            ModeloAplicacaoControladorVeiculoNenhum = veiculo;
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }

        public ModeloAplicacaoControladorPulverizacaoPonteH ModeloAplicacaoControladorPulverizacaoPonteH { get; }

        public ModeloAplicacaoControladorVeiculoNenhum ModeloAplicacaoControladorVeiculoNenhum { get; }

        /// <summary>
        /// A new identity is built from IdentidadeAplicativo and 10 on each read, unlike the 25 and
        /// 22 of the sibling classes.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(
            IdentidadeAplicativo,
            (ushort)10);

        protected override void Dispose(bool disposing)
        {
            // The base is disposed before the presenters, and the presenters are disposed
            // regardless of disposing. Dispose is called on each presenter directly, and ?. skips
            // any screen that was never opened.
            base.Dispose(disposing);
            configuracaoFertil?.Dispose();
            configuracaoPulverizacao?.Dispose();
            configuracaoVeiculo?.Dispose();
        }

        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            // Only the first request reaches the factory. Later requests push the already built
            // presenter again.
            if (configuracaoFertil == default)
                configuracaoFertil = fabricaConfiguracaoFertil.Create();

            // PushAsync gets the presenter and the fertil controller's Identidade. Awaiting the
            // WithSync-wrapped push makes this task finish only after the navigation call's task
            // completes.
            await NavigationController.PushAsync(configuracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulico.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            if (configuracaoPulverizacao == default)
                configuracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();

            // The PonteH spraying controller supplies the Identidade pushed with this screen.
            await NavigationController.PushAsync(configuracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoPonteH.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            if (configuracaoVeiculo == default)
                configuracaoVeiculo = fabricaConfiguracaoVeiculo.Create();

            // The VeiculoNenhum controller supplies the Identidade pushed with the vehicle screen.
            await NavigationController.PushAsync(configuracaoVeiculo, ModeloAplicacaoControladorVeiculoNenhum.Identidade).WithSync();
        }
    }
}
