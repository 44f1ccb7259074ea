/*
 * Opens the configuration screens for one combination of fertilizer, spraying and vehicle
 * application models. All three models are handed to ConfiguracaoFertil and also kept here under
 * their concrete types. Each of the three display tasks overrides a task of ConfiguracaoFertil. On
 * its first run a task builds its screen's presenter from an injected factory and caches it; every
 * run then pushes that cached instance onto the NavigationController with the matching model's
 * Identidade. The cached presenter fields are state shared between the display tasks and Dispose,
 * which releases whichever of them were created.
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
    /// The three models go to the base constructor; this class adds the factories and cached
    /// presenters needed to open each screen.
    /// </summary>
    public class FertilMotorEletricoUmProdutoPulverizacaoPonteHVeiculoNenhum : ConfiguracaoFertil
    {
        /// <summary>
        /// Each factory is called at most once per screen while its cached field is still null,
        /// after which the field is used instead.
        /// </summary>
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>, IdentidadeDispositivoControlando, Solribex.Void>>
            fabricaConfiguracaoFertil;

        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<
            ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Solribex.Void>> fabricaConfiguracaoPulverizacao;

        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<
            ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Solribex.Void>> fabricaConfiguracaoVeiculo;

        /// <summary>
        /// Stays null until TarefaExibirConfiguracaoFertil first runs; once set it is reused by
        /// every later push and released in Dispose.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>,
            IdentidadeDispositivoControlando, Solribex.Void> configuracaoFertil;

        /// <summary>
        /// Same lifecycle as configuracaoFertil, driven by TarefaExibirConfiguracaoPulverizacao.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>,
            IdentidadeDispositivoControlando, Solribex.Void> configuracaoPulverizacao;

        /// <summary>
        /// Same lifecycle as configuracaoFertil, driven by TarefaExibirConfiguracaoVeiculo.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>,
            IdentidadeDispositivoControlando, Solribex.Void> configuracaoVeiculo;

        public FertilMotorEletricoUmProdutoPulverizacaoPonteHVeiculoNenhum(Bus bus, MessageDialog messageDialog,
            System.Threading.SynchronizationContext synchronizationContext,
            NavigationController navigationController, ModeloAplicacaoControladorFertilMotorEletrico fertil,
            ModeloAplicacaoControladorPulverizacaoPonteH pulverizacao, ModeloAplicacaoControladorVeiculoNenhum veiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>, IdentidadeDispositivoControlando, Solribex.Void>>
                fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<
                ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Solribex.Void>>
                fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>,
                IdentidadeDispositivoControlando, Solribex.Void>> fabricaConfiguracaoVeiculo) : base(bus, messageDialog,
            synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
        {
            // Besides going to the base constructor, the models are stored here under their
            // concrete types for the display tasks to read.
            ModeloAplicacaoControladorFertilMotorEletrico = fertil;
            ModeloAplicacaoControladorPulverizacaoPonteH = pulverizacao;
            ModeloAplicacaoControladorVeiculoNenhum = veiculo;
            // The factories are stored but not called, so no presenter exists until a display task
            // asks for one.
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        public ModeloAplicacaoControladorFertilMotorEletrico ModeloAplicacaoControladorFertilMotorEletrico { get; }

        public ModeloAplicacaoControladorPulverizacaoPonteH ModeloAplicacaoControladorPulverizacaoPonteH { get; }

        public ModeloAplicacaoControladorVeiculoNenhum ModeloAplicacaoControladorVeiculoNenhum { get; }

        /// <summary>
        /// A new identity is built on every read, pairing IdentidadeAplicativo with this class's
        /// constant 3; the sibling classes use 14 and 2.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo =>
            new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 3);

        protected override void Dispose(bool disposing)
        {
            // The base is disposed first, then each presenter; the null-conditional call skips any
            // screen never opened, whose field is still null.
            base.Dispose(disposing);
            ((IDisposable)configuracaoFertil)?.Dispose();
            ((IDisposable)configuracaoPulverizacao)?.Dispose();
            ((IDisposable)configuracaoVeiculo)?.Dispose();
        }

        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            // Create runs only when the field is null, so repeated visits to this screen push one
            // and the same presenter instance.
            if (configuracaoFertil == null) configuracaoFertil = fabricaConfiguracaoFertil.Create();
            // The model's Identidade, read through the ModeloAplicacaoControlador type, travels
            // with the presenter on every push; the task finishes when the WithSync-wrapped push
            // does.
            await NavigationController.PushAsync(configuracaoFertil,
                ((ModeloAplicacaoControlador)ModeloAplicacaoControladorFertilMotorEletrico).Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            // Same cache-then-push pattern as the fertilizer screen, using the pulverizacao
            // factory and field.
            if (configuracaoPulverizacao == null) configuracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();
            // The presenter is paired with the Identidade of the pulverizacao model passed to the
            // constructor.
            await NavigationController
                .PushAsync(configuracaoPulverizacao,
                    ((ModeloAplicacaoControlador)ModeloAplicacaoControladorPulverizacaoPonteH).Identidade)
                .WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            // Same cache-then-push pattern, using the vehicle factory and field.
            if (configuracaoVeiculo == null) configuracaoVeiculo = fabricaConfiguracaoVeiculo.Create();
            // The vehicle model's Identidade is read through ModeloAplicacaoControlador, as in the
            // other two tasks.
            await NavigationController.PushAsync(configuracaoVeiculo,
                ((ModeloAplicacaoControlador)ModeloAplicacaoControladorVeiculoNenhum).Identidade).WithSync();
        }
    }
}
