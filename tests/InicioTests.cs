/*
 * Tests the start of the fertilizer application: which configuration screen a stored value
 * selects, what happens when the device has no record, and what happens when it is not registered.
 * Each test builds a TerminalFertil from the given stored value, calls IniciarAsync once, and
 * inspects the recorded navigation, the container and the server.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo;
using Solribex.Presentation.View;
using Solribex.Terminal.Exemplo;
using Xunit;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil.Tests
{
    public class InicioTests
    {
        [Theory]
        [InlineData("20", typeof(FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoGuia))]
        [InlineData("0", typeof(FertilNenhum))]
        public async Task TheStoredConfigurationStartsItsScreenWithTheSession(string configuracao, Type tela)
        {
            using var terminal = new TerminalFertil(configuracao, TextWriter.Null);
            await terminal.IniciarAsync();

            // Exactly one push must carry a ConfiguracaoFertil: the container's instance of the
            // expected type, with the server's session as input, and two screens left on the
            // stack.
            var push = Assert.Single(terminal.Navegacao.History, entrada => entrada.Model is ConfiguracaoFertil);
            Assert.IsType(tela, push.Model);
            Assert.Same(terminal.Container.GetRequiredService(tela), push.Model);
            Assert.Equal(terminal.Servidor.Sessao, push.Input);
            Assert.Equal(2, terminal.Navegacao.Count);
        }

        [Fact]
        public async Task ADeviceWithoutARecordGetsOneAndStartsConfigurationZero()
        {
            // A null stored value means the device has no record; the test expects a record with
            // default configuration 0 to be created and FertilNenhum started.
            using var terminal = new TerminalFertil(null, TextWriter.Null);
            await terminal.IniciarAsync();

            Assert.IsType<FertilNenhum>(terminal.Configuracao);
            Assert.Equal(0u, terminal.Servidor.AplicativosFertilizacao[TerminalFertil.Dispositivo].ConfiguracaoPadrao.Valor);
        }

        [Fact]
        public async Task AnUnregisteredDeviceShowsTheDialogAndGoesBack()
        {
            using var terminal = new TerminalFertil(TerminalFertil.NaoCadastrado, TextWriter.Null);
            await terminal.IniciarAsync();

            var dialogo = Assert.Single(terminal.Container.GetRequiredService<MessageDialog>().Shown);
            Assert.Equal(AvisosDispositivoAplicativo.DispositivoNaoCadastrado.ToString(), dialogo.Title);
            // The application screen is pushed and then popped after the dialog, leaving an empty
            // stack and no configuration.
            Assert.Equal(new[] { "push", "pop" }, terminal.Navegacao.History.Select(entrada => entrada.Action));
            Assert.IsType<AplicativoFertilTerminal>(terminal.Navegacao.History.Last().Model);
            Assert.Equal(0, terminal.Navegacao.Count);
            Assert.Null(terminal.Configuracao);
        }
    }
}
