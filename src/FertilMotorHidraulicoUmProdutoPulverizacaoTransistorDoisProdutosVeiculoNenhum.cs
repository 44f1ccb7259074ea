/*
 * Binds ConfiguracaoFertil to three controllers: ModeloAplicacaoControladorFertilMotorHidraulico,
 * ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos and
 * ModeloAplicacaoControladorVeiculoNenhum. It also holds one presenter factory for each
 * controller. The controllers reach the base class through the constructor and stay available here
 * at their exact types. Each TarefaExibir override creates its presenter lazily from its factory,
 * keeps it, and pushes it with the matching controller's Identidade. Presenters created this way
 * live until Dispose.
 */
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloApresentacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Fertil;
using Solribex.Maquina.Controladores.ModeloApresentacao.Veiculo;
using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
using Solribex.Presentation.View;
using System.Threading;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
	public class FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoNenhum : ConfiguracaoFertil
	{
		/// <summary>
		/// The controllers go both to the base constructor and to the typed properties. The
		/// factories are only stored, so building this object creates no screens.
		/// </summary>
		public FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoNenhum(
			Bus bus,
			MessageDialog messageDialog,
			SynchronizationContext synchronizationContext,
			NavigationController navigationController,
			ModeloAplicacaoControladorFertilMotorHidraulico fertil,
			ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos pulverizacao,
			ModeloAplicacaoControladorVeiculoNenhum veiculo,
			Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
			Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao,
			Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
			: base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
		{
			// The same instances given to the base are kept here without widening their types, so
			// the overrides can read Identidade directly.
			ModeloAplicacaoControladorFertilMotorHidraulico = fertil;
			ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos = pulverizacao;
			ModeloAplicacaoControladorVeiculoNenhum = veiculo;
			// Creation is deferred: each factory is called at most once per successful display,
			// the first time its screen opens.
			this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
			this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
			this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
		}

		public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }

		public ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos { get; }

		/// <summary>
		/// The VeiculoNenhum controller still gets a configuration screen;
		/// TarefaExibirConfiguracaoVeiculo pushes it like the other two.
		/// </summary>
		public ModeloAplicacaoControladorVeiculoNenhum ModeloAplicacaoControladorVeiculoNenhum { get; }

		/// <summary>
		/// This override pairs the base's IdentidadeAplicativo with the fixed 26 and builds a new
		/// object on each read.
		/// </summary>
		protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 26);

		/// <summary>
		/// After base.Dispose, the only presenters released are those already created by a display
		/// call.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// A presenter whose screen was never opened has a null field, and the ?. operator
			// skips it.
			configuracaoFertil?.Dispose();
			configuracaoPulverizacao?.Dispose();
			configuracaoVeiculo?.Dispose();
		}

		/// <summary>
		/// The presenter type of each factory matches its cache field exactly, so Create's result
		/// is stored without conversion.
		/// </summary>
		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;

		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;

		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;

		/// <summary>
		/// This field is null before the first Fertil display and holds the same presenter
		/// afterwards, so repeat visits reuse one instance.
		/// </summary>
		private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> configuracaoFertil;

		private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> configuracaoPulverizacao;

		private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> configuracaoVeiculo;

		/// <summary>
		/// Example: on the first call the field is null, so Create runs and the field is set before
		/// PushAsync. On the second call the field is non-null and is pushed as is. The push is
		/// awaited through WithSync.
		/// </summary>
		protected override async Task TarefaExibirConfiguracaoFertil() =>
			await base.NavigationController.PushAsync(configuracaoFertil ?? (configuracaoFertil = fabricaConfiguracaoFertil.Create()),
				ModeloAplicacaoControladorFertilMotorHidraulico.Identidade).WithSync();

		/// <summary>
		/// Same pattern for Pulverizacao. Its push argument is the two-product transistor
		/// controller's Identidade, read at each call.
		/// </summary>
		protected override async Task TarefaExibirConfiguracaoPulverizacao() =>
			await base.NavigationController.PushAsync(configuracaoPulverizacao ?? (configuracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create()),
				ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos.Identidade).WithSync();

		/// <summary>
		/// A failed Create leaves the field null, so a later call retries the factory instead of
		/// pushing nothing.
		/// </summary>
		protected override async Task TarefaExibirConfiguracaoVeiculo() =>
			await base.NavigationController.PushAsync(configuracaoVeiculo ?? (configuracaoVeiculo = fabricaConfiguracaoVeiculo.Create()),
				ModeloAplicacaoControladorVeiculoNenhum.Identidade).WithSync();
	}
}
