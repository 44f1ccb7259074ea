/*
 * Connects three controller models to a ConfiguracaoFertil subclass: the fertil motor hidraulico
 * dois produtos model, the pulverizacao transistor model and the veiculo guia model. It opens a
 * configuration presenter for each model when asked. The constructor passes the models to the base
 * and keeps them as typed properties, together with one factory per presenter. The TarefaExibir
 * overrides create their presenter lazily through the matching factory, store it in an
 * apresentacao field, and push it with that model's Identidade. Dispose calls the base first and
 * then disposes the stored presenters.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Framework.Modelo;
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
    /// Factory types, cached field types and exposed model types must stay aligned: each presenter
    /// is generic over the transistor, guia or fertil model held by this class.
    /// </summary>
    public class FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoGuia : ConfiguracaoFertil
    {
        #region Inicialização

        /// <summary>
        /// The same model objects reach both the base constructor and the typed properties, so the
        /// base class and these overrides see the same state.
        /// </summary>
        public FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoGuia(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext,
                                                                                  NavigationController navigationController,
                                                                                  ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos fertil,
                                                                                  ModeloAplicacaoControladorPulverizacaoTransistor pulverizacao,
                                                                                  ModeloAplicacaoControladorVeiculoGuia veiculo,
                                                                                  Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
                                                                                  Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao,
                                                                                  Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo) : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
        {
            // The TarefaExibir overrides read Identidade from these concrete-typed properties.
            ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos = fertil;
            ModeloAplicacaoControladorPulverizacaoTransistor = pulverizacao;
            ModeloAplicacaoControladorVeiculoGuia = veiculo;

            // Only stored here; each factory is first called when its page is first requested.
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        #endregion

        #region Propriedades

        public ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos { get; }

        public ModeloAplicacaoControladorPulverizacaoTransistor ModeloAplicacaoControladorPulverizacaoTransistor { get; }

        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

        /// <summary>
        /// Computed anew on each read from the inherited IdentidadeAplicativo and the literal 20;
        /// the two sibling classes shown use 11 and 8 in this position.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 20);

        #endregion

        #region Métodos

        /// <summary>
        /// Releases base resources first, then any presenter that was actually created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Presenters never opened remain null, and the null-conditional call skips them;
            // opening only the veiculo page means only that presenter is disposed here.
            base.Dispose(disposing);

            ((IDisposable)apresentacaoConfiguracaoFertil)?.Dispose();
            ((IDisposable)apresentacaoConfiguracaoPulverizacao)?.Dispose();
            ((IDisposable)apresentacaoConfiguracaoVeiculo)?.Dispose();
        }

        #endregion

        #region Tarefas

        /// <summary>
        /// A null field means the page was never shown, so the factory builds the presenter once;
        /// every later call pushes that same cached instance.
        /// </summary>
        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            if (apresentacaoConfiguracaoFertil is null)
                apresentacaoConfiguracaoFertil = fabricaConfiguracaoFertil.Create();

            // The fertil model's Identidade is the IdentidadeDispositivoControlando argument the
            // presenter is typed to take; PushAsync's result goes through WithSync before the
            // await.
            await NavigationController.PushAsync(apresentacaoConfiguracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos.Identidade).WithSync();
        }

        /// <summary>
        /// Identical lazy pattern, for the transistor pulverizacao presenter.
        /// </summary>
        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            if (apresentacaoConfiguracaoPulverizacao is null)
                apresentacaoConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();

            // The argument comes from the transistor model, so a presenter built for one model is
            // never paired with another model's Identidade.
            await NavigationController.PushAsync(apresentacaoConfiguracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoTransistor.Identidade).WithSync();
        }

        /// <summary>
        /// Identical lazy pattern, for the guia veiculo presenter.
        /// </summary>
        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            if (apresentacaoConfiguracaoVeiculo is null)
                apresentacaoConfiguracaoVeiculo = fabricaConfiguracaoVeiculo.Create();

            await NavigationController.PushAsync(apresentacaoConfiguracaoVeiculo, ModeloAplicacaoControladorVeiculoGuia.Identidade).WithSync();
        }

        #endregion

        #region Campos

        /// <summary>
        /// Never reassigned after construction; Create runs again only if the cached apresentacao
        /// field is still null.
        /// </summary>
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;

        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;

        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;

        /// <summary>
        /// Stays null until its page is first shown; it is then reused for each push and disposed
        /// along with this object.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>, IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoFertil;

        private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoPulverizacao;

        private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoVeiculo;

        #endregion
    }
}
