/*
 * Gives one ConfiguracaoFertil a fertil, a pulverizacao and a veiculo controller model, and shows
 * a configuration screen for whichever one is requested. The constructor forwards the models to
 * the base class and keeps them, together with a presenter factory for each. On request, each
 * TarefaExibir override creates its presenter once from the matching factory, caches it, and
 * pushes it onto the NavigationController with that model's Identidade. Dispose releases the base
 * class first and then every cached presenter.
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
	public class FertilMotorHidraulicoTresProdutosPulverizacaoNenhumVeiculoNenhum : ConfiguracaoFertil
	{
		/// <summary>
		/// Each factory is used only while the matching cached presenter is null, so it runs at
		/// most once per instance.
		/// </summary>
		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;
		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
		private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;
		/// <summary>
		/// Stays null until the fertil screen is first shown. After that, the same presenter is
		/// pushed on every later request.
		/// </summary>
		private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, IdentidadeDispositivoControlando, Void> configuracaoFertil;
		private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void> configuracaoPulverizacao;
		private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void> configuracaoVeiculo;

		public FertilMotorHidraulicoTresProdutosPulverizacaoNenhumVeiculoNenhum(Bus bus, MessageDialog messageDialog, System.Threading.SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos fertil, ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao, ModeloAplicacaoControladorVeiculoNenhum veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
			: base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
		{
			// These keep the models with their concrete types, and the overrides read Identidade
			// from them.
			ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos = fertil;
			ModeloAplicacaoControladorPulverizacaoNenhum = pulverizacao;
			ModeloAplicacaoControladorVeiculoNenhum = veiculo;
			this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
			this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
			this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
		}

		public ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos { get; }

		public ModeloAplicacaoControladorPulverizacaoNenhum ModeloAplicacaoControladorPulverizacaoNenhum { get; }

		public ModeloAplicacaoControladorVeiculoNenhum ModeloAplicacaoControladorVeiculoNenhum { get; }

		/// <summary>
		/// Combines the base IdentidadeAplicativo with the fixed code 0x0006U, building a new value
		/// each time it is read.
		/// </summary>
		protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 0x0006U);

		/// <summary>
		/// The base is disposed before the presenters. Presenters that were never created are null
		/// and are passed over by the null-conditional call.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			((IDisposable)configuracaoFertil)?.Dispose();
			((IDisposable)configuracaoPulverizacao)?.Dispose();
			((IDisposable)configuracaoVeiculo)?.Dispose();
		}

		protected override async Task TarefaExibirConfiguracaoFertil()
		{
			// Creates the presenter on the first call only, and every later call pushes the cached
			// one.
			if (configuracaoFertil == null)
				configuracaoFertil = fabricaConfiguracaoFertil.Create();

			// Awaiting the push, together with WithSync, means the caller sees any failure through
			// the returned Task.
			await NavigationController.PushAsync(configuracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos.Identidade).WithSync();
		}

		protected override async Task TarefaExibirConfiguracaoPulverizacao()
		{
			// Lazily creates the pulverizacao presenter, which is then reused for every later
			// call.
			if (configuracaoPulverizacao == null)
				configuracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();

			// The pulverizacao model's Identidade goes with this push.
			await NavigationController.PushAsync(configuracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoNenhum.Identidade).WithSync();
		}

		protected override async Task TarefaExibirConfiguracaoVeiculo()
		{
			// The veiculo presenter follows the same create-once, reuse-after rule.
			if (configuracaoVeiculo == null)
				configuracaoVeiculo = fabricaConfiguracaoVeiculo.Create();

			// Pushes with the Identidade of the VeiculoNenhum model.
			await NavigationController.PushAsync(configuracaoVeiculo, ModeloAplicacaoControladorVeiculoNenhum.Identidade).WithSync();
		}
	}
}
