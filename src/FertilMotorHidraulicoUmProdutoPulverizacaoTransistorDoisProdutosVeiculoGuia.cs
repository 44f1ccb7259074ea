/*
 * Binds ConfiguracaoFertil to three controllers: ModeloAplicacaoControladorFertilMotorHidraulico,
 * ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos and
 * ModeloAplicacaoControladorVeiculoGuia. It also holds one configuration-presenter factory for
 * each controller. The constructor passes the shared services and the controllers to the base
 * class and keeps typed copies here. When one of the three TarefaExibir overrides runs, it builds
 * the matching presenter on first use and caches it in a field. It then pushes that presenter on
 * the NavigationController with that controller's Identidade. Dispose releases the cached
 * presenters after the base cleanup.
 */
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Fertil;
using Solribex.Maquina.Controladores.ModeloApresentacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloApresentacao.Veiculo;
using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
using Solribex.Presentation.View;
using System.Threading;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
	public class FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoGuia : ConfiguracaoFertil
	{
		/// <summary>
		/// All three controllers go to the base constructor and are also kept below at their
		/// concrete types. The three factories are only stored, so no presenter exists until a
		/// display override runs.
		/// </summary>
		public FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoGuia(
			Bus bus,
			MessageDialog messageDialog,
			SynchronizationContext synchronizationContext,
			NavigationController navigationController,
			ModeloAplicacaoControladorFertilMotorHidraulico fertil,
			ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos pulverizacao,
			ModeloAplicacaoControladorVeiculoGuia veiculo,
			Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
			Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao,
			Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
			: base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
		{
			// The typed copies let the display overrides read Identidade from the same controller
			// types that the factory signatures name.
			ModeloAplicacaoControladorFertilMotorHidraulico = fertil;
			ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos = pulverizacao;
			ModeloAplicacaoControladorVeiculoGuia = veiculo;
			// The factories are kept, not invoked, so each screen's presenter is created on its
			// first TarefaExibir call.
			this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
			this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
			this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
		}

		public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }

		public ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos { get; }

		public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

		/// <summary>
		/// A new identity is built on every read from the base's IdentidadeAplicativo and the fixed
		/// value 28. The sibling classes in this namespace pass 26 and 19 instead.
		/// </summary>
		protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 28);

		/// <summary>
		/// Base cleanup runs first, then the presenters that were created are disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// The null-conditional calls skip any screen that was never displayed, because its
			// field is still null.
			configuracaoFertil?.Dispose();
			configuracaoPulverizacao?.Dispose();
			configuracaoVeiculo?.Dispose();
		}

		/// <summary>
		/// The factory's presenter type wraps the matching controller type in its model, with
		/// IdentidadeDispositivoControlando and Void as the other type arguments.
		/// </summary>
		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;

		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;

		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;

		/// <summary>
		/// This cache stays null until the first TarefaExibirConfiguracaoFertil call, is then
		/// reused for every later push, and is disposed in Dispose.
		/// </summary>
		private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> configuracaoFertil;

		private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> configuracaoPulverizacao;

		private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> configuracaoVeiculo;

		/// <summary>
		/// The ?? with an assignment creates the presenter once. On the first call the field is
		/// null, so Create runs, the result is stored and then pushed. A second call pushes the
		/// same instance, with Identidade read again from the controller.
		/// </summary>
		protected override async Task TarefaExibirConfiguracaoFertil() =>
			await base.NavigationController.PushAsync(configuracaoFertil ?? (configuracaoFertil = fabricaConfiguracaoFertil.Create()),
				ModeloAplicacaoControladorFertilMotorHidraulico.Identidade).WithSync();

		/// <summary>
		/// Same caching for the Pulverizacao screen, with Identidade taken from the two-product
		/// transistor controller.
		/// </summary>
		protected override async Task TarefaExibirConfiguracaoPulverizacao() =>
			await base.NavigationController.PushAsync(configuracaoPulverizacao ?? (configuracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create()),
				ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos.Identidade).WithSync();

		/// <summary>
		/// If Create throws, the assignment never happens and the field stays null, so the next
		/// call asks the factory again.
		/// </summary>
		protected override async Task TarefaExibirConfiguracaoVeiculo() =>
			await base.NavigationController.PushAsync(configuracaoVeiculo ?? (configuracaoVeiculo = fabricaConfiguracaoVeiculo.Create()),
				ModeloAplicacaoControladorVeiculoGuia.Identidade).WithSync();
	}
}
