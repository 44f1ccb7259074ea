/*
 * Configures the fertilizer application for one combination of controllers: a hydraulic-motor
 * fertilizer controller, a PulverizacaoNenhum spraying controller and a guide vehicle controller.
 * The constructor passes the three controller models to ConfiguracaoFertil and keeps typed
 * references to them, along with one presenter factory for each section. Each overridden display
 * task builds its presenter the first time it runs, caches it, and pushes it onto the
 * NavigationController with that section's model Identidade. Dispose releases the base first and
 * then any presenters that were created.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    public class FertilMotorHidraulicoDoisProdutosPulverizacaoNenhumVeiculoGuia : ConfiguracaoFertil
    {
        /// <summary>
        /// The display tasks call these factories only while the matching presenter field is still
        /// null, so each factory produces at most one presenter per instance.
        /// </summary>
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>>
            fabricaConfiguracaoFertil;

        private readonly
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>
                , IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;

        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>,
                IdentidadeDispositivoControlando, Void>>
            fabricaConfiguracaoVeiculo;

        /// <summary>
        /// Stays null until TarefaExibirConfiguracaoFertil first runs. After that, every later call
        /// pushes this same presenter, and it is disposed together with this object.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>,
            IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoFertil;

        private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>,
            IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoPulverizacao;

        private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>,
            IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoVeiculo;

        public FertilMotorHidraulicoDoisProdutosPulverizacaoNenhumVeiculoGuia(Bus bus, MessageDialog messageDialog,
            SynchronizationContext synchronizationContext, NavigationController navigationController,
            ModeloAplicacaoControladorFertilMotorHidraulico fertil,
            ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao, ModeloAplicacaoControladorVeiculoGuia veiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>,
                    IdentidadeDispositivoControlando, Void>>
                fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>
                    , IdentidadeDispositivoControlando, Void>>
                fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>,
                IdentidadeDispositivoControlando, Void>>
                fabricaConfiguracaoVeiculo) : base(bus, messageDialog, synchronizationContext, navigationController,
            fertil, pulverizacao, veiculo)
        {
            // The base constructor receives these models too. The display tasks read these typed
            // properties to get each section's Identidade.
            ModeloAplicacaoControladorFertilMotorHidraulico = fertil;
            ModeloAplicacaoControladorPulverizacaoNenhum = pulverizacao;
            ModeloAplicacaoControladorVeiculoGuia = veiculo;
            // Only the factories are stored here, and no presenter is built until its section is
            // first displayed.
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }
        public ModeloAplicacaoControladorPulverizacaoNenhum ModeloAplicacaoControladorPulverizacaoNenhum { get; }
        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

        /// <summary>
        /// Because this is expression-bodied, every read builds a new identity that pairs the
        /// inherited IdentidadeAplicativo with the fixed value 16. The sibling combinations pass
        /// their own constants here.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo =>
            new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 16);

        protected override void Dispose(bool disposing)
        {
            // The base is disposed before the presenters. The null-conditional call skips any
            // section that was never opened, because its field is still null.
            base.Dispose(disposing);
            ((IDisposable)apresentacaoConfiguracaoFertil)?.Dispose();
            ((IDisposable)apresentacaoConfiguracaoPulverizacao)?.Dispose();
            ((IDisposable)apresentacaoConfiguracaoVeiculo)?.Dispose();
        }

        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            // The first display builds the presenter and later displays reuse that same instance
            // rather than asking the factory again.
            if (apresentacaoConfiguracaoFertil == null) apresentacaoConfiguracaoFertil = fabricaConfiguracaoFertil.Create();
            // The hydraulic-motor model's Identidade is passed to the push together with the
            // presenter, and this task completes only when the awaited push does.
            await NavigationController.PushAsync(apresentacaoConfiguracaoFertil,
                ModeloAplicacaoControladorFertilMotorHidraulico.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            // The spraying section uses the same lazy step: it is created on the first call only
            // and reused afterwards.
            if (apresentacaoConfiguracaoPulverizacao == null)
                apresentacaoConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();
            // The push uses the Identidade of the PulverizacaoNenhum model that was given to the
            // constructor.
            await NavigationController.PushAsync(apresentacaoConfiguracaoPulverizacao,
                ModeloAplicacaoControladorPulverizacaoNenhum.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            // The vehicle section follows the same order: it creates the presenter if it is
            // missing, then pushes it with the guide vehicle model's Identidade.
            if (apresentacaoConfiguracaoVeiculo == null) apresentacaoConfiguracaoVeiculo = fabricaConfiguracaoVeiculo.Create();
            await NavigationController.PushAsync(apresentacaoConfiguracaoVeiculo, ModeloAplicacaoControladorVeiculoGuia.Identidade)
                .WithSync();
        }
    }
}
