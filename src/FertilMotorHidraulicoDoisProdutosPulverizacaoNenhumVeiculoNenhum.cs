/*
 * Configures the fertilizer application for the combination of a two-product hydraulic-motor
 * fertilizer controller, a PulverizacaoNenhum spraying controller and a VeiculoNenhum vehicle
 * controller. The constructor forwards the models to ConfiguracaoFertil, keeps typed copies of
 * them, and stores one presenter factory per section. The three display tasks share a single
 * pattern: create the section's presenter on first use, keep it in a field, then await a
 * NavigationController push that carries the matching model's Identidade. Dispose tears down the
 * base and then every presenter that was built.
 */
using System;
using System.Linq.Expressions;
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
    public class FertilMotorHidraulicoDoisProdutosPulverizacaoNenhumVeiculoNenhum : ConfiguracaoFertil
    {
        /// <summary>
        /// This factory is called only from TarefaExibirConfiguracaoFertil, and only while
        /// configuracaoFertil is null.
        /// </summary>
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>,
            IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;

        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>,
            IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;

        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>,
                IdentidadeDispositivoControlando, Void>>
            fabricaConfiguracaoVeiculo;

        /// <summary>
        /// These three presenter fields start out null. Each one is set by its display task the
        /// first time that task runs and is released in Dispose.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>,
            IdentidadeDispositivoControlando, Void> configuracaoFertil;

        private
            PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>
                , IdentidadeDispositivoControlando, Void> configuracaoPulverizacao;

        private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>,
            IdentidadeDispositivoControlando, Void> configuracaoVeiculo;

        public FertilMotorHidraulicoDoisProdutosPulverizacaoNenhumVeiculoNenhum(Bus bus, MessageDialog messageDialog,
            SynchronizationContext synchronizationContext, NavigationController navigationController,
            ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos fertil,
            ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao, ModeloAplicacaoControladorVeiculoNenhum veiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<
                            ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>,
                    IdentidadeDispositivoControlando, Void>>
                fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>
                    , IdentidadeDispositivoControlando, Void>>
                fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>,
                IdentidadeDispositivoControlando, Void>>
                fabricaConfiguracaoVeiculo) : base(bus, messageDialog, synchronizationContext, navigationController,
            fertil, pulverizacao, veiculo)
        {
            // The base already receives these models. The typed properties keep the concrete types
            // so the display tasks can read each model's Identidade.
            ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos = fertil;
            ModeloAplicacaoControladorPulverizacaoNenhum = pulverizacao;
            ModeloAplicacaoControladorVeiculoNenhum = veiculo;
            // Storing the factories here does not invoke them, so constructing this object creates
            // no presenters.
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        public ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos { get; }
        public ModeloAplicacaoControladorPulverizacaoNenhum ModeloAplicacaoControladorPulverizacaoNenhum { get; }
        public ModeloAplicacaoControladorVeiculoNenhum ModeloAplicacaoControladorVeiculoNenhum { get; }

        /// <summary>
        /// A new identity is built on every read, combining IdentidadeAplicativo with the constant
        /// 5. The other combinations supply 16 and 23 at this point.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo =>
            new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 5);

        protected override void Dispose(bool disposing)
        {
            // The base is disposed first. Each presenter is disposed through a null-conditional
            // call, so sections that were never shown are skipped without error.
            base.Dispose(disposing);
            ((IDisposable)configuracaoFertil)?.Dispose();
            ((IDisposable)configuracaoPulverizacao)?.Dispose();
            ((IDisposable)configuracaoVeiculo)?.Dispose();
        }

        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            // The presenter is created once, on the first display. Repeat visits push the cached
            // instance instead of building a new one.
            if (configuracaoFertil == null) configuracaoFertil = fabricaConfiguracaoFertil.Create();
            // The push receives the two-product fertilizer model's Identidade alongside the
            // presenter, and the task ends once the awaited push finishes.
            await NavigationController.PushAsync(configuracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos.Identidade)
                .WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            // The spraying presenter is likewise built only when it is missing, so opening the
            // section twice uses one instance.
            if (configuracaoPulverizacao == null)
                configuracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();
            // The PulverizacaoNenhum model's Identidade goes with this push.
            await NavigationController.PushAsync(configuracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoNenhum.Identidade)
                .WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            // The vehicle presenter is created lazily in the same way and cached for later visits.
            if (configuracaoVeiculo == null) configuracaoVeiculo = fabricaConfiguracaoVeiculo.Create();
            // The VeiculoNenhum model supplies the Identidade for this push.
            await NavigationController.PushAsync(configuracaoVeiculo, ModeloAplicacaoControladorVeiculoNenhum.Identidade).WithSync();
        }
    }
}
