/*
 * Links three controller models (fertil, pulverizacao, veiculo) to one ConfiguracaoFertil and
 * opens a configuration screen for each one on request. The constructor passes the models to the
 * base class and also keeps them, along with one presenter factory per model. Each TarefaExibir
 * override builds its presenter from the matching factory the first time it runs and stores it in
 * a field. It then pushes that presenter onto the NavigationController with the matching model's
 * Identidade. Presenters live as long as this object and are disposed after the base class.
 */
using System;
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
	public class FertilMotorHidraulicoTresProdutosPulverizacaoNenhumVeiculoGuia : ConfiguracaoFertil
	{
		/// <summary>
		/// Each factory is called at most once, from the TarefaExibir override of the same kind,
		/// and only while the matching presenter field is still null.
		/// </summary>
		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;
		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;
		/// <summary>
		/// Stays null until the fertil screen is first requested. From then on, every push reuses
		/// the same presenter, so any state it holds carries over between visits.
		/// </summary>
		private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoFertil;
		private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoPulverizacao;
		private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoVeiculo;

		public FertilMotorHidraulicoTresProdutosPulverizacaoNenhumVeiculoGuia(Bus bus, MessageDialog messageDialog, System.Threading.SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos fertil, ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao, ModeloAplicacaoControladorVeiculoGuia veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
			: base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
		{
			// These are typed copies of the models already given to the base, so the overrides can
			// read each Identidade through its concrete type.
			ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos = fertil;
			ModeloAplicacaoControladorPulverizacaoNenhum = pulverizacao;
			ModeloAplicacaoControladorVeiculoGuia = veiculo;
			this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
			this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
			this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
		}

		public ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos { get; }

		public ModeloAplicacaoControladorPulverizacaoNenhum ModeloAplicacaoControladorPulverizacaoNenhum { get; }

		public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

		/// <summary>
		/// Pairs the base IdentidadeAplicativo with the fixed code 0x0012U. The expression builds a
		/// new instance on every read.
		/// </summary>
		protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 0x0012U);

		/// <summary>
		/// Disposes the base first, then each presenter. A presenter whose screen was never opened
		/// is still null, and the null-conditional call skips it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			((IDisposable)apresentacaoConfiguracaoFertil)?.Dispose();
			((IDisposable)apresentacaoConfiguracaoPulverizacao)?.Dispose();
			((IDisposable)apresentacaoConfiguracaoVeiculo)?.Dispose();
		}

		protected override async Task TarefaExibirConfiguracaoFertil()
		{
			// The first call creates the presenter, and later calls reuse it without touching the
			// factory.
			if (apresentacaoConfiguracaoFertil == null)
				apresentacaoConfiguracaoFertil = fabricaConfiguracaoFertil.Create();

			// The task completes after the push and its WithSync call complete, and any exception
			// from them surfaces to the caller through the returned Task.
			await NavigationController.PushAsync(apresentacaoConfiguracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos.Identidade).WithSync();
		}

		protected override async Task TarefaExibirConfiguracaoPulverizacao()
		{
			// This uses the same create-once rule as the fertil screen, but for the pulverizacao
			// presenter.
			if (apresentacaoConfiguracaoPulverizacao == null)
				apresentacaoConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();

			// Pushes the presenter with the Identidade of the pulverizacao model, not the fertil
			// one.
			await NavigationController.PushAsync(apresentacaoConfiguracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoNenhum.Identidade).WithSync();
		}

		protected override async Task TarefaExibirConfiguracaoVeiculo()
		{
			// The vehicle presenter is also created once and then reused.
			if (apresentacaoConfiguracaoVeiculo == null)
				apresentacaoConfiguracaoVeiculo = fabricaConfiguracaoVeiculo.Create();

			// Pushes the presenter using the Guia vehicle model's Identidade.
			await NavigationController.PushAsync(apresentacaoConfiguracaoVeiculo, ModeloAplicacaoControladorVeiculoGuia.Identidade).WithSync();
		}
	}
}
