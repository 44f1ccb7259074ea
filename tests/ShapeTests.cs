/*
 * Tests saving the configuration's ShapeMap as the planning of the controller's work and reading
 * it back. IniciarAsync starts the terminal and places a five-point polygon map on the
 * configuration. Each test then runs the ExibirCarregarShape command as the terminal does and
 * calls CarregarShapeAoInicializar, which is expected to return the saved map or null. The cases
 * are a normal save, a configuration without a fertilizer controller, a failed work lookup, and a
 * work whose planning holds other data.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Alarmes;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Indicadores;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Sensores;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao;
using Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Mathematics.Model.GeoMapping;
using Solribex.Mathematics.Model.TimeDate;
using Solribex.Presentation.View;
using Solribex.Terminal.Exemplo;
using Xunit;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil.Tests
{
    public class ShapeTests
    {
        /// <summary>
        /// Five points with fractional coordinates; the read-back is compared with this array
        /// element by element, so order and exact values both matter.
        /// </summary>
        private static readonly Position2D[] Poligono =
            { new Position2D(0, 0), new Position2D(12.5, 0), new Position2D(12.5, 7.25), new Position2D(3, 9), new Position2D(0, 7.25) };

        private static async Task<ConfiguracaoFertil> IniciarAsync(TerminalFertil terminal)
        {
            await terminal.IniciarAsync();
            var mapa = new ShapeMap(ShapeType.Poligono);
            mapa.Poligonos.Add(Poligono);
            // Set after IniciarAsync, on the configuration object that the start produced.
            terminal.Configuracao.ShapeMap = mapa;
            return terminal.Configuracao;
        }

        [Fact]
        public async Task TheSavedPolygonIsReadBackPointByPoint()
        {
            using var terminal = new TerminalFertil("20", TextWriter.Null);
            var configuracao = await IniciarAsync(terminal);

            await Configuracoes.Executar(configuracao, nameof(ConfiguracaoFertil.ExibirCarregarShape));
            var lido = await configuracao.CarregarShapeAoInicializar();

            // The server must hold exactly one work, with planning code 6, and the single polygon
            // read back must equal the saved one.
            Assert.Equal(Poligono, Assert.Single(lido.Poligonos));
            Assert.Equal(6, Assert.Single(terminal.Servidor.Trabalhos.Values).InformacaoPlanejamento.Code);
        }

        [Fact]
        public async Task WithoutAFertilizerControllerNothingIsSentAndNoPolygonIsReadBack()
        {
            using var terminal = new TerminalFertil("0", TextWriter.Null);
            var configuracao = await IniciarAsync(terminal);
            // Counts the messages the server has already received, so the last assertion can show
            // that the command sent none.
            int enviadas = terminal.Servidor.Recebidas.Count;

            await Configuracoes.Executar(configuracao, nameof(ConfiguracaoFertil.ExibirCarregarShape));

            // Configuration "0" has no fertilizer controller, so reading back yields null.
            Assert.Null(await configuracao.CarregarShapeAoInicializar());
            Assert.Equal(enviadas, terminal.Servidor.Recebidas.Count);
        }

        [Fact]
        public async Task AFailedWorkLookupShowsTheWarningAndStoresNothing()
        {
            using var terminal = new TerminalFertil("20", TextWriter.Null);
            var configuracao = await IniciarAsync(terminal);
            var fertil = configuracao.ModeloAplicacaoControladorFertil;
            // Swaps in a copy of the controller whose device identity, 999, the server answers as
            // unknown, so the work lookup fails.
            fertil.Controlador = fertil.Controlador with { Identidade = new IdentidadeDispositivoControlando(new IdentidadeDispositivo(999)) };

            await Configuracoes.Executar(configuracao, nameof(ConfiguracaoFertil.ExibirCarregarShape));

            var dialogo = Assert.Single(terminal.Container.GetRequiredService<MessageDialog>().Shown);
            // The dialog title is the warning's enum text, with caption ERRO and Error level, and
            // no work is stored.
            Assert.Equal(new DialogEntry(AvisosTrabalhoPorAplicacao.DispositivoDesconhecido.ToString(), "ERRO", EventLevel.Error), dialogo);
            Assert.Empty(terminal.Servidor.Trabalhos);
        }

        [Fact]
        public async Task AWorkWhosePlanningIsNotAPolygonReadsBackNoPolygon()
        {
            using var terminal = new TerminalFertil("20", TextWriter.Null);
            var configuracao = await IniciarAsync(terminal);
            var controlador = configuracao.ModeloAplicacaoControladorFertil.Controlador;
            var identidade = controlador.ConfiguracaoControlador.SessaoDeTrabalho.IdentidadeTrabalhoPorAplicacaoApontado;
            // Overwrites the pointed work's planning with serialized data of code 3, so reading
            // back must give null rather than a polygon.
            var informacao = new InformacaoSerializada(3, new byte[] { 1, 2, 3 });
            await terminal.Servidor.Send(new AlterarTrabalhoPorAplicacao(controlador.Identidade.IdentidadeDispositivo,
                new TrabalhoPorAplicacao<MetasSensorFertil, MetasAlarmeFertil, MetasIndicadorFertil>(identidade, informacao, informacao,
                    CoarseSolribexEpochDateTime.Now, null, null, null, null, null, null, null)));

            Assert.Null(await configuracao.CarregarShapeAoInicializar());
        }
    }
}
