/*
 * Opens configuration screens for one fertilizer, spraying and vehicle combination. The three
 * models are passed to ConfiguracaoFertil and kept here under their concrete types. Each
 * overridden display task first checks a cached presenter field. If the field is null, the task
 * fills it from the matching injected factory. It then pushes that presenter onto the
 * NavigationController with the matching model's Identidade. Later calls reuse the cached
 * presenter rather than building a new one. Dispose runs the base disposal and then releases
 * whichever presenters exist. The configuration identity combines IdentidadeAplicativo with this
 * class's constant 2.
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
    /// Variant that pairs the electric-motor single-product fertilizer unit with the transistor
    /// sprayer and no vehicle module. The presenters it creates are released in Dispose.
    /// </summary>
    public class FertilMotorEletricoUmProdutoPulverizacaoTransistorVeiculoNenhum : ConfiguracaoFertil
    {
        /// <summary>
        /// Used once, on the first fertilizer display, to fill configuracaoFertil.
        /// </summary>
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>, IdentidadeDispositivoControlando, Solribex.Void>>
            fabricaConfiguracaoFertil;

        /// <summary>
        /// Used once, on the first spraying display, to fill configuracaoPulverizacao with the
        /// presenter for the transistor spraying model.
        /// </summary>
        private readonly
            Factory<PresenterBase<
                ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>,
                IdentidadeDispositivoControlando, Solribex.Void>> fabricaConfiguracaoPulverizacao;

        /// <summary>
        /// Used once, on the first vehicle display, to fill configuracaoVeiculo.
        /// </summary>
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<
            ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Solribex.Void>> fabricaConfiguracaoVeiculo;

        /// <summary>
        /// Null until the fertilizer screen is first shown; from then on every push of that screen
        /// uses this same instance until Dispose.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>,
            IdentidadeDispositivoControlando, Solribex.Void> configuracaoFertil;

        /// <summary>
        /// Null until the spraying screen is first shown, then reused for each later push.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>,
            IdentidadeDispositivoControlando, Solribex.Void> configuracaoPulverizacao;

        /// <summary>
        /// Null until the vehicle screen is first shown, then reused for each later push.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>,
            IdentidadeDispositivoControlando, Solribex.Void> configuracaoVeiculo;

        public FertilMotorEletricoUmProdutoPulverizacaoTransistorVeiculoNenhum(Bus bus, MessageDialog messageDialog,
            System.Threading.SynchronizationContext synchronizationContext,
            NavigationController navigationController, ModeloAplicacaoControladorFertilMotorEletrico fertil,
            ModeloAplicacaoControladorPulverizacaoTransistor pulverizacao,
            ModeloAplicacaoControladorVeiculoNenhum veiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>,
                IdentidadeDispositivoControlando, Solribex.Void>>
                fabricaConfiguracaoFertil,
            Factory<PresenterBase<
                ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>,
                IdentidadeDispositivoControlando, Solribex.Void>>
                fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>,
                IdentidadeDispositivoControlando, Solribex.Void>> fabricaConfiguracaoVeiculo) : base(bus, messageDialog,
            synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
        {
            // The same model arguments handed to the base constructor are kept here under their
            // concrete types for the display tasks.
            ModeloAplicacaoControladorFertilMotorEletrico = fertil;
            ModeloAplicacaoControladorPulverizacaoTransistor = pulverizacao;
            ModeloAplicacaoControladorVeiculoNenhum = veiculo;
            // Presenters are not built here; each factory waits until its screen is first
            // requested.
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        public ModeloAplicacaoControladorFertilMotorEletrico ModeloAplicacaoControladorFertilMotorEletrico { get; }

        public ModeloAplicacaoControladorPulverizacaoTransistor ModeloAplicacaoControladorPulverizacaoTransistor
        {
            get;
        }

        public ModeloAplicacaoControladorVeiculoNenhum ModeloAplicacaoControladorVeiculoNenhum { get; }

        /// <summary>
        /// A new identity is created on each read from IdentidadeAplicativo and the constant 2,
        /// whereas the sibling classes use 3 and 14.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo =>
            new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 2);

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first, then each presenter is disposed; fields still null because
            // their screen was never opened are skipped by the null-conditional call.
            base.Dispose(disposing);
            ((IDisposable)configuracaoFertil)?.Dispose();
            ((IDisposable)configuracaoPulverizacao)?.Dispose();
            ((IDisposable)configuracaoVeiculo)?.Dispose();
        }

        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            // The null check makes creation happen once, so returning to the screen pushes the
            // presenter built on the first visit.
            if (configuracaoFertil == null) configuracaoFertil = fabricaConfiguracaoFertil.Create();
            // The fertilizer model's Identidade, read through the ModeloAplicacaoControlador type,
            // is passed with the presenter; the task ends when the WithSync-wrapped push finishes.
            await NavigationController.PushAsync(configuracaoFertil,
                ((ModeloAplicacaoControlador)ModeloAplicacaoControladorFertilMotorEletrico).Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            // Same lazy creation for the spraying presenter, using its own factory and field.
            if (configuracaoPulverizacao == null) configuracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();
            // The spraying push carries the transistor model's Identidade on every visit.
            await NavigationController.PushAsync(configuracaoPulverizacao,
                ((ModeloAplicacaoControlador)ModeloAplicacaoControladorPulverizacaoTransistor).Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            // Same lazy creation for the vehicle presenter.
            if (configuracaoVeiculo == null) configuracaoVeiculo = fabricaConfiguracaoVeiculo.Create();
            // The vehicle push carries the vehicle model's Identidade, read through
            // ModeloAplicacaoControlador like the fertilizer and spraying pushes.
            await NavigationController.PushAsync(configuracaoVeiculo,
                ((ModeloAplicacaoControlador)ModeloAplicacaoControladorVeiculoNenhum).Identidade).WithSync();
        }
    }
}
