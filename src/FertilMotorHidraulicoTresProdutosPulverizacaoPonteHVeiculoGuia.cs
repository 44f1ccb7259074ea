/*
 * Connects a fertil, a PonteH pulverizacao and a Guia veiculo controller model to one
 * ConfiguracaoFertil and opens a configuration screen for each one on demand. The constructor
 * gives the models to the base class and keeps typed references to them, plus one presenter
 * factory per model. The first request for a screen builds its presenter from the matching factory
 * and caches it. Every request then pushes the cached presenter onto the NavigationController with
 * the matching model's Identidade. Disposal runs the base Dispose first and then disposes each
 * presenter that was built.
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
	public class FertilMotorHidraulicoTresProdutosPulverizacaoPonteHVeiculoGuia : ConfiguracaoFertil
	{
		/// <summary>
		/// Each factory is called only when its cached presenter is null, which means at most once
		/// during this object's lifetime.
		/// </summary>
		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;
		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;
		/// <summary>
		/// Stays null until the fertil screen is first opened. Later pushes reuse this same
		/// presenter, so any state it holds is kept between visits.
		/// </summary>
		private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoFertil;
		private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoPulverizacao;
		private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoVeiculo;

		public FertilMotorHidraulicoTresProdutosPulverizacaoPonteHVeiculoGuia(Bus bus, MessageDialog messageDialog, System.Threading.SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos fertil, ModeloAplicacaoControladorPulverizacaoPonteH pulverizacao, ModeloAplicacaoControladorVeiculoGuia veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
			: base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
		{
			// These are the same models handed to the base, kept here with their concrete types so
			// the overrides can reach each Identidade.
			ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos = fertil;
			ModeloAplicacaoControladorPulverizacaoPonteH = pulverizacao;
			ModeloAplicacaoControladorVeiculoGuia = veiculo;
			this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
			this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
			this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
		}

		public ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos { get; }

		public ModeloAplicacaoControladorPulverizacaoPonteH ModeloAplicacaoControladorPulverizacaoPonteH { get; }

		public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

		/// <summary>
		/// Joins the base IdentidadeAplicativo with the fixed code 0x0018U. Each read creates a new
		/// instance.
		/// </summary>
		protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 0x0018U);

		/// <summary>
		/// Disposes the base before the presenters. A presenter whose screen was never opened is
		/// still null, and the null-conditional call skips it.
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
			// The factory runs only on the first call, and later calls reuse the stored presenter.
			if (apresentacaoConfiguracaoFertil == null)
				apresentacaoConfiguracaoFertil = fabricaConfiguracaoFertil.Create();

			// The await on PushAsync with WithSync lets errors from the push reach the caller
			// through the returned Task.
			await NavigationController.PushAsync(apresentacaoConfiguracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos.Identidade).WithSync();
		}

		protected override async Task TarefaExibirConfiguracaoPulverizacao()
		{
			// Creates the PonteH pulverizacao presenter on first use and reuses it afterwards.
			if (apresentacaoConfiguracaoPulverizacao == null)
				apresentacaoConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();

			// Pushes with the Identidade of the PonteH pulverizacao model.
			await NavigationController.PushAsync(apresentacaoConfiguracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoPonteH.Identidade).WithSync();
		}

		protected override async Task TarefaExibirConfiguracaoVeiculo()
		{
			// The veiculo presenter is built once and cached in the same way.
			if (apresentacaoConfiguracaoVeiculo == null)
				apresentacaoConfiguracaoVeiculo = fabricaConfiguracaoVeiculo.Create();

			// The Guia vehicle model's Identidade goes with this push.
			await NavigationController.PushAsync(apresentacaoConfiguracaoVeiculo, ModeloAplicacaoControladorVeiculoGuia.Identidade).WithSync();
		}
	}
}
