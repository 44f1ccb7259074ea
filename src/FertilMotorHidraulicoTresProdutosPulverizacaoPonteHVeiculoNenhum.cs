/*
 * Holds three application-model controllers and three presenter factories, and opens one
 * configuration screen per controller on demand. Each Tarefa override creates its presenter the
 * first time it is needed, keeps it in a field, and pushes it through NavigationController along
 * with the matching controller's Identidade. Later calls reuse the stored presenter instead of
 * building a new one. The class reports its configuration identity as the inherited
 * IdentidadeAplicativo paired with a fixed constant. On disposal it runs the base cleanup and then
 * releases whichever presenters were actually created.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
	public class FertilMotorHidraulicoTresProdutosPulverizacaoPonteHVeiculoNenhum : ConfiguracaoFertil
	{
		/// <summary>
		/// The factories are kept for the object's whole lifetime, but each one is only called
		/// while its matching presenter field is still null.
		/// </summary>
		readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;
		readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
		readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;
		/// <summary>
		/// The presenter fields start out null and are filled the first time their screen is shown.
		/// Dispose relies on that null to skip screens that were never opened.
		/// </summary>
		PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> configuracaoFertil;
		PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> configuracaoPulverizacao;
		PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> configuracaoVeiculo;

		/// <summary>
		/// The same controller objects go to the base constructor and into the get-only properties
		/// below. The Tarefa methods read the Identidade they push from those properties.
		/// </summary>
		public FertilMotorHidraulicoTresProdutosPulverizacaoPonteHVeiculoNenhum(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos fertil, ModeloAplicacaoControladorPulverizacaoPonteH pulverizacao, ModeloAplicacaoControladorVeiculoNenhum veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo) : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
		{
			ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos = fertil;
			ModeloAplicacaoControladorPulverizacaoPonteH = pulverizacao;
			ModeloAplicacaoControladorVeiculoNenhum = veiculo;

			// Only the factories are stored here, so no presenter is built during construction;
			// creation waits until a Tarefa method first runs.
			this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
			this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
			this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
		}

		public ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos { get; }

		public ModeloAplicacaoControladorPulverizacaoPonteH ModeloAplicacaoControladorPulverizacaoPonteH { get; }

		public ModeloAplicacaoControladorVeiculoNenhum ModeloAplicacaoControladorVeiculoNenhum { get; }

		/// <summary>
		/// A new identity object is built on every read. It pairs IdentidadeAplicativo with the
		/// constant 12, and each sibling class passes its own constant here, such as 21 or 9.
		/// </summary>
		protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo { get => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 12); }

		protected override void Dispose(bool disposing)
		{
			// Base cleanup runs before the presenters are released. A presenter that is still
			// null, because its screen was never shown, is skipped by the ?. operator.
			base.Dispose(disposing);
			((IDisposable)configuracaoFertil)?.Dispose();
			((IDisposable)configuracaoPulverizacao)?.Dispose();
			((IDisposable)configuracaoVeiculo)?.Dispose();
		}

		protected override async Task TarefaExibirConfiguracaoFertil()
		{
			// The ?? operator makes creation lazy. On the first call the field is null, so the
			// factory builds the presenter; on any later call the stored instance is reused, so
			// showing this screen twice creates one presenter and pushes it twice.
			configuracaoFertil = configuracaoFertil ?? fabricaConfiguracaoFertil.Create();
			// The controller's Identidade is passed as the presenter's
			// IdentidadeDispositivoControlando argument, which ties the screen to this controller.
			// The returned task finishes only when the awaited push finishes.
			await NavigationController.PushAsync(configuracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos.Identidade).WithSync();
		}

		protected override async Task TarefaExibirConfiguracaoPulverizacao()
		{
			// This follows the same lazy pattern as the first screen: the factory is called only
			// while the field is null, and every later call reuses the stored presenter.
			configuracaoPulverizacao = configuracaoPulverizacao ?? fabricaConfiguracaoPulverizacao.Create();
			// The pushed presenter receives the ponte H controller's Identidade as its argument.
			await NavigationController.PushAsync(configuracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoPonteH.Identidade).WithSync();
		}

		protected override async Task TarefaExibirConfiguracaoVeiculo()
		{
			// The presenter is created on the first request and reused afterwards, so repeated
			// pushes share one instance and Dispose has only one object to release.
			configuracaoVeiculo = configuracaoVeiculo ?? fabricaConfiguracaoVeiculo.Create();
			await NavigationController.PushAsync(configuracaoVeiculo, ModeloAplicacaoControladorVeiculoNenhum.Identidade).WithSync();
		}
	}
}
