/*
 * Gives three application-model controllers one configuration screen each, building every screen's
 * presenter from its own factory only when that screen is first requested. Each Tarefa override
 * stores the presenter in a field, pushes it through NavigationController with the matching
 * controller's Identidade, and reuses it on later calls. The configuration identity pairs the
 * inherited IdentidadeAplicativo with a constant fixed for this class. On disposal the base
 * cleanup runs first, and then any presenters that exist are released.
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
	public class FertilMotorHidraulicoTresProdutosPulverizacaoTransistorVeiculoNenhum : ConfiguracaoFertil
	{
		/// <summary>
		/// The three factories are held for the object's lifetime and are only called while their
		/// corresponding presenter field is still null.
		/// </summary>
		readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;
		readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
		readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;
		/// <summary>
		/// The presenter fields are null until first use. That null is what tells the Tarefa
		/// methods to create a presenter and tells Dispose to skip it.
		/// </summary>
		PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> configuracaoFertil;
		PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> configuracaoPulverizacao;
		PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void> configuracaoVeiculo;

		/// <summary>
		/// The controllers are passed to the base constructor and also kept in the get-only
		/// properties below, which supply the Identidade for each push.
		/// </summary>
		public FertilMotorHidraulicoTresProdutosPulverizacaoTransistorVeiculoNenhum(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext, NavigationController navigationController, ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos fertil, ModeloAplicacaoControladorPulverizacaoTransistor pulverizacao, ModeloAplicacaoControladorVeiculoNenhum veiculo, Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados.IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo) : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo)
		{
			ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos = fertil;
			ModeloAplicacaoControladorPulverizacaoTransistor = pulverizacao;
			ModeloAplicacaoControladorVeiculoNenhum = veiculo;

			// Only the factories are saved here, and no presenter exists yet. Each one is created
			// inside its Tarefa method on first use.
			this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
			this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
			this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
		}

		public ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos { get; }

		public ModeloAplicacaoControladorPulverizacaoTransistor ModeloAplicacaoControladorPulverizacaoTransistor { get; }

		public ModeloAplicacaoControladorVeiculoNenhum ModeloAplicacaoControladorVeiculoNenhum { get; }

		/// <summary>
		/// A new identity object is built each time this property is read. It combines
		/// IdentidadeAplicativo with the constant 9, while the sibling classes supply other
		/// constants, such as 12 and 21.
		/// </summary>
		protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo { get => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 9); }

		protected override void Dispose(bool disposing)
		{
			// Base disposal comes first, and then the three presenters. The ?. operator skips any
			// presenter that was never created because its screen was never opened.
			base.Dispose(disposing);
			((IDisposable)configuracaoFertil)?.Dispose();
			((IDisposable)configuracaoPulverizacao)?.Dispose();
			((IDisposable)configuracaoVeiculo)?.Dispose();
		}

		protected override async Task TarefaExibirConfiguracaoFertil()
		{
			// The ?? operator builds the presenter only when the field is null and otherwise keeps
			// the existing one. For example, if this screen is opened twice, the factory runs once
			// and the same presenter is pushed twice.
			configuracaoFertil = configuracaoFertil ?? fabricaConfiguracaoFertil.Create();
			// The fertil controller's Identidade is passed as the presenter's
			// IdentidadeDispositivoControlando argument. The task ends when the awaited push ends.
			await NavigationController.PushAsync(configuracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos.Identidade).WithSync();
		}

		protected override async Task TarefaExibirConfiguracaoPulverizacao()
		{
			// This uses the same create-once, reuse-after pattern, with the presenter typed for
			// the transistor pulverizacao controller.
			configuracaoPulverizacao = configuracaoPulverizacao ?? fabricaConfiguracaoPulverizacao.Create();
			// The pushed screen is tied to the transistor controller through that controller's
			// Identidade.
			await NavigationController.PushAsync(configuracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoTransistor.Identidade).WithSync();
		}

		protected override async Task TarefaExibirConfiguracaoVeiculo()
		{
			// The veiculo presenter is created on the first request and reused afterwards, so
			// repeated opens push the same instance that Dispose later releases.
			configuracaoVeiculo = configuracaoVeiculo ?? fabricaConfiguracaoVeiculo.Create();
			await NavigationController.PushAsync(configuracaoVeiculo, ModeloAplicacaoControladorVeiculoNenhum.Identidade).WithSync();
		}
	}
}
