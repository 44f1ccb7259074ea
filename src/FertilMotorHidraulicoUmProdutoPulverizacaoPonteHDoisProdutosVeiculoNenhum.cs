/*
 * Ties one fixed set of controller models to their configuration screens:
 * ModeloAplicacaoControladorFertilMotorHidraulico,
 * ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos and
 * ModeloAplicacaoControladorVeiculoNenhum. The constructor hands the shared services and the three
 * controllers to ConfiguracaoFertil and keeps one presenter factory per screen. Each TarefaExibir
 * override builds its presenter through the matching factory the first time it runs. It caches
 * that presenter in a field and pushes it on NavigationController together with the controller's
 * Identidade. Dispose releases the base first and then any presenters that were built. The app
 * configuration identity pairs IdentidadeAplicativo with the number 25.
 */
using System;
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
using System.Threading;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    /// <summary>
    /// Only the protected overrides below add behaviour to ConfiguracaoFertil, which decides when
    /// the screens are shown.
    /// </summary>
    public class FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoNenhum :
        ConfiguracaoFertil
    {
        /// <summary>
        /// Factories are kept instead of presenters, so no presenter exists until its screen is
        /// first requested.
        /// </summary>
        readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;
        readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
        readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;
        /// <summary>
        /// Each cached presenter stays default until its TarefaExibir method first runs. After that
        /// it is reused for every later push and is released in Dispose.
        /// </summary>
        PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void> configuracaoFertil;
        PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos>, IdentidadeDispositivoControlando, Void> configuracaoPulverizacao;
        PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void> configuracaoVeiculo;

        /// <summary>
        /// The same controller objects go to the base and to this class's own properties, which
        /// expose them with their concrete types. Nothing is created here beyond storing
        /// references.
        /// </summary>
        public FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoNenhum(
            Bus bus,
            MessageDialog messageDialog,
            SynchronizationContext synchronizationContext,
            NavigationController navigationController,
            ModeloAplicacaoControladorFertilMotorHidraulico fertil,
            ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos pulverizacao,
            ModeloAplicacaoControladorVeiculoNenhum veiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao,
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
            // The property named ModeloAplicacaoControladorPulverizacaoNenhum receives the
            // PonteHDoisProdutos controller. The one named ModeloAplicacaoControladorVeiculoGuia
            // below receives the VeiculoNenhum controller. The push methods read Identidade
            // through these names.
            ModeloAplicacaoControladorPulverizacaoNenhum = pulverizacao;
            ModeloAplicacaoControladorVeiculoGuia = veiculo;
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }

        public ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos ModeloAplicacaoControladorPulverizacaoNenhum { get; }

        public ModeloAplicacaoControladorVeiculoNenhum ModeloAplicacaoControladorVeiculoGuia { get; }

        /// <summary>
        /// A new identity object is built on every read from the base IdentidadeAplicativo and the
        /// fixed number 25. The two sibling classes in this namespace use 22 and 10, so the number
        /// is the part that differs between them.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(
            IdentidadeAplicativo,
            (ushort)25);

        protected override void Dispose(bool disposing)
        {
            // Base cleanup runs before the presenters, and the presenters are disposed whether
            // disposing is true or false. A screen that was never shown leaves its field null, so
            // the cast gives null and ?. skips the call.
            base.Dispose(disposing);
            ((IDisposable)configuracaoFertil)?.Dispose();
            ((IDisposable)configuracaoPulverizacao)?.Dispose();
            ((IDisposable)configuracaoVeiculo)?.Dispose();
        }

        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            // The factory runs only on the first call. Every later call pushes the same presenter
            // instance again.
            if (configuracaoFertil == default)
                configuracaoFertil = fabricaConfiguracaoFertil.Create();

            // The controller's Identidade travels with the presenter into PushAsync, which fits
            // the presenter's IdentidadeDispositivoControlando type argument. This method's task
            // completes only when the awaited push does.
            await NavigationController.PushAsync(configuracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulico.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            if (configuracaoPulverizacao == default)
                configuracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();

            // The Identidade comes from the PonteHDoisProdutos controller, read through the
            // property named ModeloAplicacaoControladorPulverizacaoNenhum.
            await NavigationController.PushAsync(configuracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoNenhum.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            if (configuracaoVeiculo == default)
                configuracaoVeiculo = fabricaConfiguracaoVeiculo.Create();

            // The Identidade comes from the VeiculoNenhum controller, read through the property
            // named ModeloAplicacaoControladorVeiculoGuia.
            await NavigationController.PushAsync(configuracaoVeiculo, ModeloAplicacaoControladorVeiculoGuia.Identidade).WithSync();
        }
    }
}
