/*
 * Connects a three-product fertil controller, a transistor pulverizacao controller and a guia
 * veiculo controller to one configuration screen each. Each screen's presenter comes from its own
 * factory the first time the matching Tarefa override runs. The presenter is stored in a field and
 * pushed through NavigationController with that controller's Identidade, and later calls reuse the
 * stored instance. The configuration identity combines the inherited IdentidadeAplicativo with a
 * constant specific to this class. Dispose runs the base cleanup first and then releases only the
 * presenters that were created.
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
	public class FertilMotorHidraulicoTresProdutosPulverizacaoTransistorVeiculoGuia : ConfiguracaoFertil
	{
		/// <summary>
		/// These readonly factories are only called while the matching apresentacao field is null,
		/// so each screen normally gets built once.
		/// </summary>
		readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;
		readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
		readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;
		/// <summary>
		/// The apresentacao fields stay null until their screen is first requested. They hold the
		/// single instance that later requests push again and that Dispose releases.
		/// </summary>
		PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoFertil;
		PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoPulverizacao;
		PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoVeiculo;

		/// <summary>
		/// The three controllers are forwarded to the base constructor and also stored in the
		/// get-only properties below, where the Tarefa methods read each one's Identidade.
		/// </summary>
		public FertilMotorHidraulicoTresProdutosPulverizacaoTransistorVeiculoGuia(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos fertil, ModeloAplicacaoControladorPulverizacaoTransistor pulverizacao, ModeloAplicacaoControladorVeiculoGuia veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo) : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
		{
			ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos = fertil;
			ModeloAplicacaoControladorPulverizacaoTransistor = pulverizacao;
			ModeloAplicacaoControladorVeiculoGuia = veiculo;

			// Construction only records the factories. Building presenters is deferred so that a
			// screen the user never opens costs nothing.
			this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
			this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
			this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
		}

		public ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos { get; }

		public ModeloAplicacaoControladorPulverizacaoTransistor ModeloAplicacaoControladorPulverizacaoTransistor { get; }

		public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

		/// <summary>
		/// This getter returns a new object on every access. It pairs IdentidadeAplicativo with the
		/// constant 21, while the sibling classes pass other constants, such as 12 and 9.
		/// </summary>
		protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo { get => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 21); }

		protected override void Dispose(bool disposing)
		{
			// The base class is disposed first, and then the presenters are. Any presenter whose
			// screen was never shown is still null, and the ?. operator skips it without error.
			base.Dispose(disposing);

			((IDisposable)apresentacaoConfiguracaoFertil)?.Dispose();
			((IDisposable)apresentacaoConfiguracaoPulverizacao)?.Dispose();
			((IDisposable)apresentacaoConfiguracaoVeiculo)?.Dispose();
		}

		protected override async Task TarefaExibirConfiguracaoFertil()
		{
			// The first call finds the field null and asks the factory for a presenter, and each
			// later call reuses it. For example, opening the fertil screen three times creates one
			// presenter and pushes it three times.
			apresentacaoConfiguracaoFertil = apresentacaoConfiguracaoFertil ?? fabricaConfiguracaoFertil.Create();
			// The fertil controller's Identidade becomes the presenter's
			// IdentidadeDispositivoControlando argument. Awaiting the push means this task
			// completes only after navigation completes.
			await NavigationController.PushAsync(apresentacaoConfiguracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos.Identidade).WithSync();
		}

		protected override async Task TarefaExibirConfiguracaoPulverizacao()
		{
			// This uses the same lazy creation as the fertil screen, with a presenter typed for
			// the transistor pulverizacao controller.
			apresentacaoConfiguracaoPulverizacao = apresentacaoConfiguracaoPulverizacao ?? fabricaConfiguracaoPulverizacao.Create();
			// The transistor controller's Identidade is what links the pushed screen to this
			// controller.
			await NavigationController.PushAsync(apresentacaoConfiguracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoTransistor.Identidade).WithSync();
		}

		protected override async Task TarefaExibirConfiguracaoVeiculo()
		{
			// The guia veiculo presenter is built once and reused on every later request, so the
			// single field is all that Dispose needs to release.
			apresentacaoConfiguracaoVeiculo = apresentacaoConfiguracaoVeiculo ?? fabricaConfiguracaoVeiculo.Create();
			await NavigationController.PushAsync(apresentacaoConfiguracaoVeiculo, ModeloAplicacaoControladorVeiculoGuia.Identidade).WithSync();
		}
	}
}
