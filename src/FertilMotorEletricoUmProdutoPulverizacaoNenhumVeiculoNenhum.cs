/*
 * Builds the ConfiguracaoFertil variant that pairs an electric-motor fertil controller model with
 * pulverizacao and veiculo controller models that are both of kind Nenhum. Construction forwards
 * the three models to the base and stores them, along with three presenter factories, but creates
 * no screen yet. When the base asks to show fertil, pulverizacao or veiculo settings, the matching
 * override creates that presenter once, keeps it, and awaits pushing it onto NavigationController
 * with the model's Identidade as its argument. Disposal runs the base's first and then disposes
 * whichever presenters were actually created.
 */
namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    using System.Threading.Tasks;

    using Solribex;
    using Solribex.Framework.Aplicacao.Messaging;
    using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
    using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
    using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
    using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
    using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
    using Solribex.Presentation.View;
    using Solribex.Presentation.View.UseCase;

    public class FertilMotorEletricoUmProdutoPulverizacaoNenhumVeiculoNenhum : ConfiguracaoFertil
    {
        /// <summary>
        /// Each factory is consulted only while its cached presenter field is null, so in normal
        /// use it produces a single presenter for the lifetime of this object.
        /// </summary>
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>, IdentidadeDispositivoControlando, Void>>     fabricaConfiguracaoFertil;
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>>         fabricaConfiguracaoVeiculo;

        /// <summary>
        /// Null until the corresponding Tarefa method first runs, and never reset afterwards. A
        /// presenter pushed once is the same one pushed on every later visit.
        /// </summary>
        private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>, IdentidadeDispositivoControlando, Void>     apresentacaoConfiguracaoFertil;
        private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoPulverizacao;
        private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>         apresentacaoConfiguracaoVeiculo;

        /// <summary>
        /// The models reach both the base and this class's typed properties. Only the constructor
        /// assigns the factories and properties, because both are read-only.
        /// </summary>
        public FertilMotorEletricoUmProdutoPulverizacaoNenhumVeiculoNenhum(Bus bus, MessageDialog messageDialog, System.Threading.SynchronizationContext synchronizationContext, Solribex.Presentation.View.NavigationController navigationController, ModeloAplicacaoControladorFertilMotorEletrico fertil, ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao, ModeloAplicacaoControladorVeiculoNenhum veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo) : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
        {
            this.ModeloAplicacaoControladorFertilMotorEletrico = fertil;
            this.ModeloAplicacaoControladorPulverizacaoNenhum = pulverizacao;
            this.ModeloAplicacaoControladorVeiculoNenhum = veiculo;
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        /// <summary>
        /// These are typed views of the constructor arguments. Each one supplies the Identidade
        /// that its Tarefa override passes along when pushing a presenter.
        /// </summary>
        public ModeloAplicacaoControladorFertilMotorEletrico ModeloAplicacaoControladorFertilMotorEletrico { get; }
        public ModeloAplicacaoControladorPulverizacaoNenhum ModeloAplicacaoControladorPulverizacaoNenhum { get; }
        /// <summary>
        /// This property is typed as the Nenhum vehicle model, matching the Nenhum presenter
        /// factory stored above.
        /// </summary>
        public ModeloAplicacaoControladorVeiculoNenhum ModeloAplicacaoControladorVeiculoNenhum { get; }

        /// <summary>
        /// A new identity object is created on each access, combining the inherited
        /// IdentidadeAplicativo with the constant 13.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(this.IdentidadeAplicativo, 13);

        protected override void Dispose(bool disposing)
        {
            // The base releases its own resources first. The cached presenters are disposed
            // afterwards, and any that were never created are null and are passed over.
            base.Dispose(disposing);

            this.apresentacaoConfiguracaoFertil?.Dispose();
            this.apresentacaoConfiguracaoPulverizacao?.Dispose();
            this.apresentacaoConfiguracaoVeiculo?.Dispose();
        }

        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            // The presenter is created on the first call and reused on every later call, so
            // repeated requests show one instance rather than building new ones.
            if (this.apresentacaoConfiguracaoFertil == null) { this.apresentacaoConfiguracaoFertil = this.fabricaConfiguracaoFertil.Create(); }

            // Awaiting the push through WithSync means this task completes only once that awaited
            // call completes. The fertil model's Identidade travels with the presenter.
            await this.NavigationController.PushAsync(this.apresentacaoConfiguracaoFertil, this.ModeloAplicacaoControladorFertilMotorEletrico.Identidade)
                .WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            // The first call builds the Nenhum-typed pulverizacao presenter, and later calls keep
            // the same one.
            if (this.apresentacaoConfiguracaoPulverizacao == null) { this.apresentacaoConfiguracaoPulverizacao = this.fabricaConfiguracaoPulverizacao.Create(); }

            // The argument is the Identidade of the Nenhum pulverizacao model held in this class.
            await this.NavigationController.PushAsync(this.apresentacaoConfiguracaoPulverizacao, this.ModeloAplicacaoControladorPulverizacaoNenhum.Identidade)
                .WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            // The vehicle presenter is created here on first use only, from the factory typed for
            // the Nenhum vehicle model.
            if (this.apresentacaoConfiguracaoVeiculo == null) { this.apresentacaoConfiguracaoVeiculo = this.fabricaConfiguracaoVeiculo.Create(); }

            // The push carries the Nenhum vehicle model's Identidade and is awaited like the other
            // two screens.
            await this.NavigationController.PushAsync(this.apresentacaoConfiguracaoVeiculo, this.ModeloAplicacaoControladorVeiculoNenhum.Identidade)
                .WithSync();
        }
    }
}
