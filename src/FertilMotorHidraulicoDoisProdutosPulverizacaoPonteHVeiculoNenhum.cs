/*
 * Connects three controller models to a ConfiguracaoFertil subclass: the fertil motor hidraulico
 * dois produtos model, the pulverizacao ponte H model and the veiculo nenhum model. It then opens
 * one configuration presenter per model on request. The constructor gives the models to the base
 * class and also keeps them under their concrete types, along with one presenter factory per
 * model. Each TarefaExibir override builds its presenter from its factory on first use, caches it
 * in a private field, and pushes it with the matching model's Identidade. Dispose releases
 * whichever presenters were cached.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Framework.Modelo;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos;
using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    /// <summary>
    /// Each factory's presenter is generic over the same concrete controller model that this class
    /// exposes, so the model types, factory types and field types must change together.
    /// </summary>
    public class FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoNenhum : ConfiguracaoFertil
    {
        #region Inicialização

        /// <summary>
        /// The same three model instances go to the base constructor and to the typed properties
        /// below, so base-class code and the overrides here work on identical objects.
        /// </summary>
        public FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoNenhum(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext,
                                                                                NavigationController navigationController,
                                                                                ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos fertil,
                                                                                ModeloAplicacaoControladorPulverizacaoPonteH pulverizacao,
                                                                                ModeloAplicacaoControladorVeiculoNenhum veiculo,
                                                                                Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
                                                                                Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao,
                                                                                Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo) : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
        {
            // Each TarefaExibir override reads Identidade from the matching property here.
            ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos = fertil;
            ModeloAplicacaoControladorPulverizacaoPonteH = pulverizacao;
            ModeloAplicacaoControladorVeiculoNenhum = veiculo;

            // The factories are stored without being called; no presenter exists until a
            // TarefaExibir method first runs.
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        #endregion

        #region Propriedades

        public ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos { get; }

        public ModeloAplicacaoControladorPulverizacaoPonteH ModeloAplicacaoControladorPulverizacaoPonteH { get; }

        public ModeloAplicacaoControladorVeiculoNenhum ModeloAplicacaoControladorVeiculoNenhum { get; }

        /// <summary>
        /// A new value is built on every read from the inherited IdentidadeAplicativo and the fixed
        /// literal 11; the other two classes in this namespace pass 20 and 8 at this spot.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 11);

        #endregion

        #region Tarefas

        /// <summary>
        /// The base disposal runs before the cached presenters are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A presenter whose page was never opened is still null and is skipped by the
            // null-conditional call; if only the fertil page was shown, only that presenter is
            // disposed.
            base.Dispose(disposing);
            ((IDisposable)configuracaoFertil)?.Dispose();
            ((IDisposable)configuracaoPulverizacao)?.Dispose();
            ((IDisposable)configuracaoVeiculo)?.Dispose();
        }

        /// <summary>
        /// The first call creates the presenter and later calls reuse it, so a second visit pushes
        /// the same presenter object again rather than a fresh one.
        /// </summary>
        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            if (configuracaoFertil is null)
                configuracaoFertil = fabricaConfiguracaoFertil.Create();

            // The presenter takes an IdentidadeDispositivoControlando argument, and the fertil
            // model's Identidade is supplied as that argument; the result of PushAsync is passed
            // through WithSync and then awaited.
            await NavigationController.PushAsync(configuracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos.Identidade).WithSync();
        }

        /// <summary>
        /// Same create-once-then-push pattern, for the ponte H pulverizacao presenter and its
        /// model's Identidade.
        /// </summary>
        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            if (configuracaoPulverizacao is null)
                configuracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();

            await NavigationController.PushAsync(configuracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoPonteH.Identidade).WithSync();
        }

        /// <summary>
        /// Same pattern for the veiculo nenhum presenter.
        /// </summary>
        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            if (configuracaoVeiculo is null)
                configuracaoVeiculo = fabricaConfiguracaoVeiculo.Create();

            await NavigationController.PushAsync(configuracaoVeiculo, ModeloAplicacaoControladorVeiculoNenhum.Identidade).WithSync();
        }

        #endregion

        #region Campos

        /// <summary>
        /// Injected once and never reassigned; Create is called again only while the matching
        /// cached field is still null.
        /// </summary>
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;

        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;

        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;

        /// <summary>
        /// Null until first shown; after that it is reused for every push and disposed together
        /// with this object.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>, IdentidadeDispositivoControlando, Void> configuracaoFertil;

        private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Void> configuracaoPulverizacao;

        private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void> configuracaoVeiculo;

        #endregion
    }
}
