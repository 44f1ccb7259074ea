/*
 * Configures the fertilizer application for the simulated fertilizer and spraying models with the
 * guided vehicle model, and opens one configuration page per model when asked. The constructor
 * passes the shared services and the three models to ConfiguracaoFertil, keeps the models with
 * their concrete types, and stores three presenter factories. On its first call, each TarefaExibir
 * override builds its presenter, caches it, and pushes it onto NavigationController with the
 * matching model's Identidade. Dispose releases the presenters that were built, after the base.
 */
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    public class FertilSimulado : ConfiguracaoFertil
    {
        #region Campos

        /// <summary>
        /// IdentidadeDispositivoControlando is written with its full namespace because this file
        /// does not import
        /// Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.
        /// </summary>
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilSimulado>, Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoSimulado>, Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;

        /// <summary>
        /// These are cache fields that stay null until the matching TarefaExibir method first runs.
        /// Unlike the factories, they are not readonly, because they are assigned after
        /// construction.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilSimulado>, Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoFertil;
        private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoSimulado>, Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoPulverizacao;
        private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoVeiculo;

        #endregion

        #region Construtores

        public FertilSimulado
        (
            Bus bus,
            MessageDialog messageDialog,
            SynchronizationContext synchronizationContext,
            NavigationController navigationController,

            ModeloAplicacaoControladorFertilSimulado fertil,
            ModeloAplicacaoControladorPulverizacaoSimulado pulverizacao,
            ModeloAplicacaoControladorVeiculoGuia veiculo,

            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilSimulado>, Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoSimulado>, Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo
        ) :
            base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
        {
            // Storing the concrete models lets each TarefaExibir method read Identidade from the
            // model its page configures.
            ModeloAplicacaoControladorFertilSimulado = fertil;
            ModeloAplicacaoControladorPulverizacaoSimulado = pulverizacao;
            ModeloAplicacaoControladorVeiculoGuia = veiculo;

            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        #endregion

        #region Propriedades

        public ModeloAplicacaoControladorFertilSimulado ModeloAplicacaoControladorFertilSimulado { get; }

        public ModeloAplicacaoControladorPulverizacaoSimulado ModeloAplicacaoControladorPulverizacaoSimulado { get; }

        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

        /// <summary>
        /// Pairs IdentidadeAplicativo with the number 29, where FertilNenhum uses 0 and the
        /// hydraulic transistor class uses 7. Each read builds a new
        /// IdentidadeConfiguracaoAplicativo.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 29);

        #endregion

        #region Métodos

        /// <summary>
        /// Base disposal runs first. Each presenter is then cast with as, which yields null for a
        /// page that was never opened or for a presenter that does not implement IDisposable; in
        /// either case, ?. skips the call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            (apresentacaoConfiguracaoFertil as IDisposable)?.Dispose();
            (apresentacaoConfiguracaoPulverizacao as IDisposable)?.Dispose();
            (apresentacaoConfiguracaoVeiculo as IDisposable)?.Dispose();
        }

        /// <summary>
        /// Example: opening the fertilizer page twice calls Create once. Both pushes use the same
        /// presenter and the simulated fertilizer model's Identidade.
        /// </summary>
        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            if (apresentacaoConfiguracaoFertil is null)
                apresentacaoConfiguracaoFertil = fabricaConfiguracaoFertil.Create();

            await NavigationController.PushAsync(apresentacaoConfiguracaoFertil, ModeloAplicacaoControladorFertilSimulado.Identidade).WithSync();
        }

        /// <summary>
        /// Follows the same create-once-then-push sequence for the simulated spraying page. Every
        /// later push shares this presenter until Dispose.
        /// </summary>
        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            if (apresentacaoConfiguracaoPulverizacao is null)
                apresentacaoConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();

            await NavigationController.PushAsync(apresentacaoConfiguracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoSimulado.Identidade).WithSync();
        }

        /// <summary>
        /// Pushes the vehicle page with the Identidade of the guided vehicle model set in the
        /// constructor. Unlike the VeiculoNenhum classes, this class pairs its page with
        /// VeiculoGuia.
        /// </summary>
        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            if (apresentacaoConfiguracaoVeiculo is null)
                apresentacaoConfiguracaoVeiculo = fabricaConfiguracaoVeiculo.Create();

            await NavigationController.PushAsync(apresentacaoConfiguracaoVeiculo, ModeloAplicacaoControladorVeiculoGuia.Identidade).WithSync();
        }
        #endregion
    }
}
