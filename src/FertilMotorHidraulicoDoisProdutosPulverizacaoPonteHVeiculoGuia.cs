/*
 * Configures the fertilizer application for the combination of a two-product hydraulic-motor
 * fertilizer controller, a PonteH spraying controller and a guide vehicle controller. The
 * constructor hands the three models to ConfiguracaoFertil, keeps typed references to them, and
 * saves one presenter factory per section without calling it. Each display task lazily builds its
 * section's presenter, reuses it on later visits, and awaits a NavigationController push that
 * carries the corresponding model's Identidade. Dispose releases the base and then each presenter
 * that exists.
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
    /// <summary>
    /// The controller models and the three display tasks come from ConfiguracaoFertil, and this
    /// subclass fixes their concrete types and its own identity constant.
    /// </summary>
    public class FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoGuia : ConfiguracaoFertil
    {
        /// <summary>
        /// Each factory is used by exactly one display task, and only when that task's presenter
        /// field is null.
        /// </summary>
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>,
            IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;

        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>
                , IdentidadeDispositivoControlando, Void>>
            fabricaConfiguracaoPulverizacao;

        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>,
                IdentidadeDispositivoControlando, Void>>
            fabricaConfiguracaoVeiculo;

        /// <summary>
        /// These presenter fields are null until their section is first displayed. Once set, they
        /// are reused and then disposed in Dispose.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>,
            IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoFertil;

        private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>
            , IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoPulverizacao;

        private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>,
            IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoVeiculo;

        public FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoGuia(Bus bus, MessageDialog messageDialog,
            SynchronizationContext synchronizationContext, NavigationController navigationController,
            ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos fertil,
            ModeloAplicacaoControladorPulverizacaoPonteH pulverizacao, ModeloAplicacaoControladorVeiculoGuia veiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<
                            ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>,
                    IdentidadeDispositivoControlando, Void>>
                fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>
                    , IdentidadeDispositivoControlando, Void>>
                fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>,
                IdentidadeDispositivoControlando, Void>>
                fabricaConfiguracaoVeiculo) : base(bus, messageDialog, synchronizationContext, navigationController,
            fertil, pulverizacao, veiculo)
        {
            // The same models passed to the base constructor are kept here under their concrete
            // types, which the display tasks use to read Identidade.
            ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos = fertil;
            ModeloAplicacaoControladorPulverizacaoPonteH = pulverizacao;
            ModeloAplicacaoControladorVeiculoGuia = veiculo;
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        public ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos { get; }
        public ModeloAplicacaoControladorPulverizacaoPonteH ModeloAplicacaoControladorPulverizacaoPonteH { get; }

        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

        /// <summary>
        /// Every read produces a fresh identity from IdentidadeAplicativo and the constant 23,
        /// where the sibling combinations use 5 and 16.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo =>
            new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 23);

        protected override void Dispose(bool disposing)
        {
            // After the base is disposed, each presenter is disposed only if it was created, since
            // the null-conditional call skips fields that are still null.
            base.Dispose(disposing);
            ((IDisposable)apresentacaoConfiguracaoFertil)?.Dispose();
            ((IDisposable)apresentacaoConfiguracaoPulverizacao)?.Dispose();
            ((IDisposable)apresentacaoConfiguracaoVeiculo)?.Dispose();
        }

        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            // Only the first call builds the presenter. Later calls skip the factory and push the
            // same instance again.
            if (apresentacaoConfiguracaoFertil == null) apresentacaoConfiguracaoFertil = fabricaConfiguracaoFertil.Create();
            // The presenter is pushed with the two-product fertilizer model's Identidade, and the
            // awaited push decides when this task completes.
            await NavigationController.PushAsync(apresentacaoConfiguracaoFertil,
                ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            // The PonteH spraying presenter is created only while the field is still null, so
            // repeated opens share one instance.
            if (apresentacaoConfiguracaoPulverizacao == null)
                apresentacaoConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();
            // The push carries the PonteH model's Identidade, tying this section to the spraying
            // controller given to the constructor.
            await NavigationController.PushAsync(apresentacaoConfiguracaoPulverizacao,
                ModeloAplicacaoControladorPulverizacaoPonteH.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            // The guide vehicle presenter is built on the first call and cached, then pushed with
            // the guide vehicle model's Identidade.
            if (apresentacaoConfiguracaoVeiculo == null) apresentacaoConfiguracaoVeiculo = fabricaConfiguracaoVeiculo.Create();
            await NavigationController.PushAsync(apresentacaoConfiguracaoVeiculo, ModeloAplicacaoControladorVeiculoGuia.Identidade)
                .WithSync();
        }
    }
}
