/*
 * Opens the configuration screens for a fertilizer, spraying and vehicle model combination whose
 * spraying and vehicle types differ from the first class. All three models go to
 * ConfiguracaoFertil and are also kept here under their concrete types. Each display task
 * overrides a task of ConfiguracaoFertil. The first time it runs, it builds its screen's presenter
 * from an injected factory and caches it in a field; every run then pushes that cached presenter
 * onto the NavigationController together with the matching model's Identidade. The three cached
 * fields are shared between the display tasks and Dispose, which disposes only those that were
 * created. The configuration identity uses the constant 14.
 */
using System;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    /// <summary>
    /// Keeps the concrete-typed models, the three presenter factories and the presenters they
    /// create, while the base receives the same models through its constructor.
    /// </summary>
    public class FertilMotorEletricoUmProdutoPulverizacaoTransistorVeiculoGuia : ConfiguracaoFertil
    {
        /// <summary>
        /// Called only while apresentacaoConfiguracaoFertil is null; after the first display this
        /// factory is not used again.
        /// </summary>
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>, IdentidadeDispositivoControlando, Solribex.Void>>
            fabricaConfiguracaoFertil;

        /// <summary>
        /// Called only while apresentacaoConfiguracaoPulverizacao is null, producing the presenter
        /// typed for the transistor spraying model.
        /// </summary>
        private readonly
            Factory<PresenterBase<
                ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>,
                IdentidadeDispositivoControlando, Solribex.Void>> fabricaConfiguracaoPulverizacao;

        /// <summary>
        /// Called only while apresentacaoConfiguracaoVeiculo is null.
        /// </summary>
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia
        >, IdentidadeDispositivoControlando, Solribex.Void>> fabricaConfiguracaoVeiculo;

        /// <summary>
        /// Null until the fertilizer screen is first shown; afterwards every push reuses it, and
        /// Dispose releases it.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>,
                IdentidadeDispositivoControlando, Solribex.Void>
            apresentacaoConfiguracaoFertil;

        /// <summary>
        /// Null until TarefaExibirConfiguracaoPulverizacao first runs, then reused and finally
        /// disposed with this object.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>,
                IdentidadeDispositivoControlando, Solribex.Void>
            apresentacaoConfiguracaoPulverizacao;

        /// <summary>
        /// Null until TarefaExibirConfiguracaoVeiculo first runs, then reused and finally disposed
        /// with this object.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>,
                IdentidadeDispositivoControlando, Solribex.Void>
            apresentacaoConfiguracaoVeiculo;

        public FertilMotorEletricoUmProdutoPulverizacaoTransistorVeiculoGuia(Bus bus, MessageDialog messageDialog,
            System.Threading.SynchronizationContext synchronizationContext,
            NavigationController navigationController, ModeloAplicacaoControladorFertilMotorEletrico fertil,
            ModeloAplicacaoControladorPulverizacaoTransistor pulverizacao, ModeloAplicacaoControladorVeiculoGuia veiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>,
                IdentidadeDispositivoControlando, Solribex.Void>>
                fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<
                ModeloAplicacaoControladorPulverizacaoTransistor>, IdentidadeDispositivoControlando, Solribex.Void>>
                fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>,
                IdentidadeDispositivoControlando, Solribex.Void>> fabricaConfiguracaoVeiculo) : base(bus, messageDialog,
            synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
        {
            // The models passed to the base are stored again here under their concrete types so
            // the display tasks can read each Identidade.
            ModeloAplicacaoControladorFertilMotorEletrico = fertil;
            ModeloAplicacaoControladorPulverizacaoTransistor = pulverizacao;
            ModeloAplicacaoControladorVeiculoGuia = veiculo;
            // Only the factories are kept; presenters are created lazily by the display tasks.
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        public ModeloAplicacaoControladorFertilMotorEletrico ModeloAplicacaoControladorFertilMotorEletrico { get; }

        public ModeloAplicacaoControladorPulverizacaoTransistor ModeloAplicacaoControladorPulverizacaoTransistor
        {
            get;
        }

        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

        /// <summary>
        /// Rebuilt on each read from IdentidadeAplicativo and the constant 14 of this class, which
        /// differs from the 3 and 2 used by the sibling classes.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo =>
            new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 14);

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs before the presenters; a presenter whose screen was never shown
            // is still null and the null-conditional call skips it.
            base.Dispose(disposing);
            ((IDisposable)apresentacaoConfiguracaoFertil)?.Dispose();
            ((IDisposable)apresentacaoConfiguracaoPulverizacao)?.Dispose();
            ((IDisposable)apresentacaoConfiguracaoVeiculo)?.Dispose();
        }

        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            // First display creates the presenter; later displays fall through and reuse it, so
            // only one instance per screen exists.
            if (apresentacaoConfiguracaoFertil == null)
                apresentacaoConfiguracaoFertil = fabricaConfiguracaoFertil.Create();
            // The push carries the fertilizer model's Identidade, read through
            // ModeloAplicacaoControlador, and completes when the WithSync-wrapped task does.
            await NavigationController.PushAsync(apresentacaoConfiguracaoFertil,
                ((ModeloAplicacaoControlador)ModeloAplicacaoControladorFertilMotorEletrico).Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            // Lazily creates the spraying presenter on the first visit only.
            if (apresentacaoConfiguracaoPulverizacao == null)
                apresentacaoConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();
            // Pairs the cached presenter with the transistor spraying model's Identidade on each
            // push.
            await NavigationController.PushAsync(apresentacaoConfiguracaoPulverizacao,
                ((ModeloAplicacaoControlador)ModeloAplicacaoControladorPulverizacaoTransistor).Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            // Lazily creates the vehicle presenter on the first visit only.
            if (apresentacaoConfiguracaoVeiculo == null)
                apresentacaoConfiguracaoVeiculo = fabricaConfiguracaoVeiculo.Create();
            // Pairs the cached presenter with the vehicle model's Identidade, read through
            // ModeloAplicacaoControlador like the other tasks.
            await NavigationController.PushAsync(apresentacaoConfiguracaoVeiculo,
                ((ModeloAplicacaoControlador)ModeloAplicacaoControladorVeiculoGuia).Identidade).WithSync();
        }
    }
}
