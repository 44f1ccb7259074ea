/*
 * Binds ConfiguracaoFertil to three controllers: ModeloAplicacaoControladorFertilMotorHidraulico,
 * ModeloAplicacaoControladorPulverizacaoTransistor and ModeloAplicacaoControladorVeiculoGuia, each
 * with a configuration-presenter factory. The base class receives the services and controllers,
 * while this class keeps typed references, the factories and one cached presenter per screen. A
 * TarefaExibir call creates its presenter on first use and pushes it on the NavigationController
 * with the controller's Identidade. Dispose runs the base cleanup and then disposes each cached
 * presenter through IDisposable.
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
	public class FertilMotorHidraulicoUmProdutoPulverizacaoTransistorVeiculoGuia : ConfiguracaoFertil
	{
		/// <summary>
		/// Controllers are forwarded to the base and also stored here. The factories wait until a
		/// screen is first displayed.
		/// </summary>
		public FertilMotorHidraulicoUmProdutoPulverizacaoTransistorVeiculoGuia(
			Bus bus,
			MessageDialog messageDialog,
			SynchronizationContext synchronizationContext,
			NavigationController navigationController,
			ModeloAplicacaoControladorFertilMotorHidraulico fertil,
			ModeloAplicacaoControladorPulverizacaoTransistor pulverizacao,
			ModeloAplicacaoControladorVeiculoGuia veiculo,
			Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
			Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao,
			Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
			: base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
		{
			// Keeping the concrete types gives the overrides direct access to each controller's
			// Identidade.
			ModeloAplicacaoControladorFertilMotorHidraulico = fertil;
			ModeloAplicacaoControladorPulverizacaoTransistor = pulverizacao;
			ModeloAplicacaoControladorVeiculoGuia = veiculo;
			// No presenter is built here; each factory is first used inside its TarefaExibir
			// override.
			this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
			this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
			this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
		}

		public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }

		/// <summary>
		/// This uses ModeloAplicacaoControladorPulverizacaoTransistor, without DoisProdutos, and
		/// the Pulverizacao factory type matches it.
		/// </summary>
		public ModeloAplicacaoControladorPulverizacaoTransistor ModeloAplicacaoControladorPulverizacaoTransistor { get; }

		public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

		/// <summary>
		/// This override is recomputed on each read from the base's IdentidadeAplicativo and the
		/// fixed value 19.
		/// </summary>
		protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 19);

		/// <summary>
		/// Base cleanup comes first, then the three cached presenters.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Each presenter is cast to System.IDisposable before the call. A null field casts to
			// null, so ?. skips screens never created.
			base.Dispose(disposing);
			((System.IDisposable)apresentacaoConfiguracaoFertil)?.Dispose();
			((System.IDisposable)apresentacaoConfiguracaoPulverizacao)?.Dispose();
			((System.IDisposable)apresentacaoConfiguracaoVeiculo)?.Dispose();
		}

		/// <summary>
		/// Each factory yields a presenter over the matching controller type, typed with
		/// IdentidadeDispositivoControlando and Void.
		/// </summary>
		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;

		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;

		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;

		/// <summary>
		/// This cache starts as null, is set on the first successful Fertil display, and is reused
		/// for every later push until Dispose.
		/// </summary>
		private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoFertil;

		private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoPulverizacao;

		private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoVeiculo;

		/// <summary>
		/// The assignment inside ?? stores the new presenter before the push. A repeat call
		/// therefore reuses it rather than calling Create again. Identidade is read from the
		/// controller on every call.
		/// </summary>
		protected override async Task TarefaExibirConfiguracaoFertil() =>
			await base.NavigationController.PushAsync(apresentacaoConfiguracaoFertil ?? (apresentacaoConfiguracaoFertil = fabricaConfiguracaoFertil.Create()),
				ModeloAplicacaoControladorFertilMotorHidraulico.Identidade).WithSync();

		/// <summary>
		/// Same lazy creation for Pulverizacao, with the push argument taken from
		/// ModeloAplicacaoControladorPulverizacaoTransistor.Identidade.
		/// </summary>
		protected override async Task TarefaExibirConfiguracaoPulverizacao() =>
			await base.NavigationController.PushAsync(apresentacaoConfiguracaoPulverizacao ?? (apresentacaoConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create()),
				ModeloAplicacaoControladorPulverizacaoTransistor.Identidade).WithSync();

		/// <summary>
		/// If Create throws, the field is left null, so the Veiculo screen is tried again from the
		/// factory on the next call.
		/// </summary>
		protected override async Task TarefaExibirConfiguracaoVeiculo() =>
			await base.NavigationController.PushAsync(apresentacaoConfiguracaoVeiculo ?? (apresentacaoConfiguracaoVeiculo = fabricaConfiguracaoVeiculo.Create()),
				ModeloAplicacaoControladorVeiculoGuia.Identidade).WithSync();
	}
}
