/*
 * Configures the fertilizer application for a hydraulic fertilizer model, a transistor spraying
 * model and the VeiculoNenhum vehicle model, and opens one configuration page per model on
 * request. The constructor passes the shared services and the three models to ConfiguracaoFertil,
 * then keeps the models and three presenter factories. On its first call, each TarefaExibir
 * override builds its presenter from its factory, caches it, and pushes it onto
 * NavigationController with the model's Identidade. Dispose releases whichever presenters were
 * built, after the base has been disposed.
 */
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    public class FertilMotorHidraulicoUmProdutoPulverizacaoTransistorVeiculoNenhum : ConfiguracaoFertil
    {
        #region Campos

        /// <summary>
        /// The class holds factories rather than presenters, so each page is built only when it is
        /// first shown. Each factory pairs with the cache field of the same suffix below.
        /// </summary>
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;

        /// <summary>
        /// Stays null until the matching TarefaExibir method first runs. After that, every later
        /// push reuses the same presenter, and Dispose releases it.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void> configuracaoFertil;
        private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, IdentidadeDispositivoControlando, Void> configuracaoPulverizacao;
        private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void> configuracaoVeiculo;

        #endregion

        #region Construtores

        public FertilMotorHidraulicoUmProdutoPulverizacaoTransistorVeiculoNenhum
        (
            Bus bus,
            MessageDialog messageDialog,
            SynchronizationContext synchronizationContext,
            NavigationController navigationController,

            ModeloAplicacaoControladorFertilMotorHidraulico fertil,
            ModeloAplicacaoControladorPulverizacaoTransistor pulverizacao,
            ModeloAplicacaoControladorVeiculoNenhum veiculo,

            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo
        ) :
            base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
        {
            // The models are stored again here with their concrete types, so the TarefaExibir
            // methods can pass each model's Identidade to its page.
            ModeloAplicacaoControladorFertilMotorHidraulico = fertil;
            ModeloAplicacaoControladorPulverizacaoTransistor = pulverizacao;
            ModeloAplicacaoControladorVeiculoNenhum = veiculo;

            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        #endregion

        #region Propriedades

        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }

        public ModeloAplicacaoControladorPulverizacaoTransistor ModeloAplicacaoControladorPulverizacaoTransistor { get; }

        public ModeloAplicacaoControladorVeiculoNenhum ModeloAplicacaoControladorVeiculoNenhum { get; }

        /// <summary>
        /// Combines the inherited IdentidadeAplicativo with 7, which sets this class apart from
        /// FertilNenhum (0) and FertilSimulado (29). A new instance is built on every read.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 7);

        #endregion

        #region Métodos

        /// <summary>
        /// Disposes the base before the presenters. The null checks cover pages that were never
        /// opened; the fields keep their references afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            configuracaoFertil?.Dispose();
            configuracaoPulverizacao?.Dispose();
            configuracaoVeiculo?.Dispose();
        }

        /// <summary>
        /// Example: the first call creates configuracaoFertil and pushes it. A second call skips
        /// Create and pushes the same instance again with the same Identidade.
        /// </summary>
        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            if (configuracaoFertil is null)
                configuracaoFertil = fabricaConfiguracaoFertil.Create();

            await NavigationController.PushAsync(configuracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulico.Identidade).WithSync();
        }

        /// <summary>
        /// Uses the same lazy pattern as the fertilizer page, for the transistor spraying model.
        /// </summary>
        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            if (configuracaoPulverizacao is null)
                configuracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();

            await NavigationController.PushAsync(configuracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoTransistor.Identidade).WithSync();
        }

        /// <summary>
        /// The vehicle model is the VeiculoNenhum variant, yet a page is still built and pushed for
        /// it, unlike in FertilNenhum, whose overrides return at once.
        /// </summary>
        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            if (configuracaoVeiculo is null)
                configuracaoVeiculo = fabricaConfiguracaoVeiculo.Create();

            await NavigationController.PushAsync(configuracaoVeiculo, ModeloAplicacaoControladorVeiculoNenhum.Identidade).WithSync();
        }
        #endregion
    }
}
