/*
 * Tests how a started fertilizer configuration turns device alarm reports into alarm entries. Each
 * test builds a TerminalFertil and starts it so its Configuracao is set. It then reports alarms
 * through the static TerminalFertil.ReportarAlarme against the fertilizer controller's device
 * identity. Finally it inspects the critical, ordinary and combined lists and the last-alarm
 * holders. The tests expect entries only for alarms of the Fertil type whose name is known at
 * start; the last test switches CurrentCulture to pt-BR and restores it in finally, because the
 * entry text depends on it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.TiposAplicacao;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarme;
using Solribex.Maquina.Controladores.ModeloAplicacao;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Mathematics.Model.TimeDate;
using Solribex.Terminal.Exemplo;
using Xunit;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil.Tests
{
    public class AlarmesTests
    {
        /// <summary>
        /// Returns Configuracao only after IniciarAsync completes; the tests then read the alarm
        /// lists from this same object after each report.
        /// </summary>
        private static async Task<ConfiguracaoFertil> IniciarAsync(TerminalFertil terminal)
        {
            await terminal.IniciarAsync();
            return terminal.Configuracao;
        }

        /// <summary>
        /// The device that reports are tied to: the identity of the fertilizer controller held by
        /// the started configuration, which the tests expect to be watched from the start.
        /// </summary>
        private static IdentidadeDispositivo DispositivoFertil(ConfiguracaoFertil configuracao) =>
            configuracao.ModeloAplicacaoControladorFertil.Controlador.Identidade.IdentidadeDispositivo;

        /// <summary>
        /// Builds the IdentidadeAlarme from type and number, so each test varies only type, number,
        /// severity and value.
        /// </summary>
        private static void Reportar(IdentidadeDispositivo dispositivo, bool critico, IdentidadeTipoAplicacao tipo, uint numero, float valor) =>
            TerminalFertil.ReportarAlarme(dispositivo, critico, new IdentidadeAlarme(tipo, numero), valor);

        [Fact]
        public async Task TheStartLoadsTheFertilizerAlarmsNamesAndFindsOneByIdentity()
        {
            using var terminal = new TerminalFertil("20", TextWriter.Null);
            // Registers a Pulverizacao alarm name on the server before the start; the second
            // assertion expects its lookup to return null, so that name is not loaded.
            terminal.Servidor.CadastrarAlarme(new Alarme(new IdentidadeAlarme(FabricaIdentidadeTipoAplicacao.Pulverizacao, 4), "Bico entupido"));
            var configuracao = await IniciarAsync(terminal);

            // Number 2 of type Fertil resolves to a name loaded at start; number 9 has no name,
            // and the lookup returns null rather than throwing.
            Assert.Equal("Motor travado", configuracao.TaskValidarNome(new IdentidadeAlarme(FabricaIdentidadeTipoAplicacao.Fertil, 2)));
            Assert.Null(configuracao.TaskValidarNome(new IdentidadeAlarme(FabricaIdentidadeTipoAplicacao.Pulverizacao, 4)));
            Assert.Null(configuracao.TaskValidarNome(new IdentidadeAlarme(FabricaIdentidadeTipoAplicacao.Fertil, 9)));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task TwoAlarmsFromADeviceConnectedBeforeTheStartGiveTwoEntries(bool critico)
        {
            using var terminal = new TerminalFertil("20", TextWriter.Null);
            var configuracao = await IniciarAsync(terminal);
            // Keeps the holder seen before any report; the last assertions check that this same
            // object ends up with the last report's name and value instead of being replaced.
            var ultimo = critico ? configuracao.UltimoAlarmeCritico : configuracao.UltimoAlarme;

            Reportar(DispositivoFertil(configuracao), critico, FabricaIdentidadeTipoAplicacao.Fertil, 1, 2.5f);
            Reportar(DispositivoFertil(configuracao), critico, FabricaIdentidadeTipoAplicacao.Fertil, 2, 7f);

            var lista = critico ? configuracao.ListaAlarmesCriticos : configuracao.ListaAlarmes;
            // Entries follow report order: number 1 with 2.5, then number 2 with 7, each named
            // from the loaded alarm names.
            Assert.Equal(new[] { ("Reservatorio vazio", 2.5f), ("Motor travado", 7f) }, lista.Select(alarme => (alarme.Nome, alarme.Valor)));
            // With only one severity reported, the combined list equals that severity's list and
            // the other list stays empty.
            Assert.Equal(lista, configuracao.ListaTodosAlarmes);
            Assert.Empty(critico ? configuracao.ListaAlarmes : configuracao.ListaAlarmesCriticos);
            Assert.Same(ultimo, critico ? configuracao.UltimoAlarmeCritico : configuracao.UltimoAlarme);
            Assert.Equal(("Motor travado", 7f), (ultimo.Nome, ultimo.Valor));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task AnAlarmOfAnotherTypeOrWithAnUnknownNameIsIgnored(bool critico)
        {
            using var terminal = new TerminalFertil("20", TextWriter.Null);
            var configuracao = await IniciarAsync(terminal);

            Reportar(DispositivoFertil(configuracao), critico, FabricaIdentidadeTipoAplicacao.Pulverizacao, 1, 1f);
            Reportar(DispositivoFertil(configuracao), critico, FabricaIdentidadeTipoAplicacao.Fertil, 9, 1f);

            Assert.Empty(configuracao.ListaTodosAlarmes);
            // Ignored reports leave the last-alarm holder with its initial name, ALARME.
            Assert.Equal("ALARME", (critico ? configuracao.UltimoAlarmeCritico : configuracao.UltimoAlarme).Nome);
        }

        [Fact]
        public async Task AfterClosingADeviceAddedIsWatchedOnlyOnceTheScreenStartsAgain()
        {
            using var terminal = new TerminalFertil("20", TextWriter.Null);
            var configuracao = await IniciarAsync(terminal);
            // Popping closes the screen, so a device added to the monitor collection afterwards is
            // not watched and its report at number 1 adds nothing.
            await terminal.Navegacao.PopAsync();
            var novo = new IdentidadeDispositivo(400);
            MonitorDispositivos.ColecaoDeColecaoApontamentoAlarme.Add(new ColecaoApontamentoAlarme(novo));

            Reportar(novo, true, FabricaIdentidadeTipoAplicacao.Fertil, 1, 1f);
            Assert.Empty(configuracao.ListaTodosAlarmes);

            // Starting again picks up the new device; the single entry for number 3 also shows
            // that the earlier report was not kept and added later.
            await terminal.IniciarAsync();
            Reportar(novo, true, FabricaIdentidadeTipoAplicacao.Fertil, 3, 1f);
            Assert.Equal("Rotacao fora do limite", Assert.Single(configuracao.ListaTodosAlarmes).Nome);
        }

        [Fact]
        public void TheEntrysTextFollowsTheCurrentCultureAndAlterarNotifiesEachChangedProperty()
        {
            var cultura = CultureInfo.CurrentCulture;
            // Both date order and decimal separator come from CurrentCulture, so pt-BR yields 1,5
            // and 2,5 with a semicolon between the coordinates.
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                var identidade = new IdentidadeAlarme(FabricaIdentidadeTipoAplicacao.Fertil, 1);
                var alarme = new BibliotecaAlarmeFertil("Motor travado", identidade, new CoarseSolribexEpochDateTime(0), new Position2D(1.5, 2), 2.5f);
                // Expected text is name, date, position and value joined by " - "; the epoch value
                // 0 prints as 01/01/2000 00:00:00.
                Assert.Equal("Motor travado - 01/01/2000 00:00:00 - (1,5; 2) - 2,5", alarme.ToString());

                var alteradas = new List<string>();
                alarme.PropertyChanged += (_, e) => alteradas.Add(e.PropertyName);
                // Only the name and the value differ from the current ones, so exactly those two
                // notifications are expected, in that order; the unchanged identity, date and
                // position raise none.
                alarme.Alterar("Reservatorio vazio", identidade, new CoarseSolribexEpochDateTime(0), new Position2D(1.5, 2), 3f);
                Assert.Equal(new[] { nameof(alarme.Nome), nameof(alarme.Valor) }, alteradas);
            }
            finally
            {
                // Restores the culture even when an assertion fails, so later tests are not
                // affected.
                CultureInfo.CurrentCulture = cultura;
            }
        }
    }
}
