/*
 * Tests the commands that open each unit's settings screen for the fertilizer, sprayer and vehicle
 * controllers. For every configuration but FertilNenhum and every unit, the main test runs the
 * command twice. It finds the controller type that the configuration's single constructor takes
 * for that unit. It expects the pushed screen to be the generic settings screen closed over that
 * controller, with the controller's identity as input. Other tests check that FertilNenhum pushes
 * nothing, that one configuration initializes its fertilizer parameters, and that disposing a
 * configuration disposes the screens it opened.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Solribex.Maquina.Controladores.ModeloAplicacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Presentation.View;
using Solribex.Terminal.Exemplo;
using Xunit;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil.Tests
{
    public class TelasConfiguracaoTests
    {
        /// <summary>Each unit: its command, the base type of its controller and its settings screen.</summary>
        private static readonly (string Comando, Type Controlador, Type Tela)[] Unidades =
        {
            (nameof(ConfiguracaoFertil.ExibirConfiguracaoFertil), typeof(ModeloAplicacaoControladorFertil), typeof(ModeloApresentacaoConfiguracaoFertil<>)),
            (nameof(ConfiguracaoFertil.ExibirConfiguracaoPulverizacao), typeof(ModeloAplicacaoControladorPulverizacao), typeof(ModeloApresentacaoConfiguracaoPulverizacao<>)),
            (nameof(ConfiguracaoFertil.ExibirConfiguracaoVeiculo), typeof(ModeloAplicacaoControladorVeiculo), typeof(ModeloApresentacaoConfiguracaoVeiculo<>)),
        };

        /// <summary>Every configuration that opens its units' screens: all but FertilNenhum.</summary>
        private static readonly Type[] QueNavegam = Configuracoes.Todas.Where(tipo => tipo != typeof(FertilNenhum)).ToArray();

        /// <summary>
        /// Crosses each navigating configuration with each unit index; with the thirty
        /// configurations the registry test expects, removing FertilNenhum leaves 29, so 29 times 3
        /// gives 87 cases.
        /// </summary>
        public static TheoryData<Type, int> ComandosDeCadaConfiguracao()
        {
            var dados = new TheoryData<Type, int>();
            foreach (var tipo in QueNavegam)
                for (int unidade = 0; unidade < Unidades.Length; unidade++) dados.Add(tipo, unidade);
            return dados;
        }

        public static TheoryData<Type> ConfiguracoesQueNavegam() =>
            new TheoryData<Type>(QueNavegam);

        [Theory]
        [MemberData(nameof(ComandosDeCadaConfiguracao))]
        public async Task EachCommandPushesItsUnitsScreenWithItsOwnControllersIdentityAndReusesIt(Type tipo, int unidade)
        {
            using var terminal = new TerminalFertil("20", TextWriter.Null);
            var configuracao = terminal.Container.GetRequiredService(tipo);
            var (comando, baseControlador, tela) = Unidades[unidade];
            // Picks the one constructor parameter assignable to the unit's controller base type;
            // Single throws unless there is exactly one constructor and one such parameter.
            var controlador = tipo.GetConstructors().Single().GetParameters().Single(parametro => baseControlador.IsAssignableFrom(parametro.ParameterType)).ParameterType;

            await Configuracoes.Executar(configuracao, comando);
            // A second run must push again, and the next assertions expect the same presenter both
            // times, so the screen is reused rather than rebuilt.
            await Configuracoes.Executar(configuracao, comando);

            var pushes = terminal.Navegacao.History.Where(entrada => entrada.Action == "push").ToArray();
            Assert.Equal(2, pushes.Length);
            // Closes the open generic screen over the concrete controller type, so a screen bound
            // to another controller fails the type check.
            Assert.IsType(tela.MakeGenericType(controlador), pushes[0].Model);
            // The input must be the identity of the controller instance the container returns for
            // that type.
            Assert.Equal(((ModeloAplicacaoControlador)terminal.Container.GetRequiredService(controlador)).Identidade, pushes[0].Input);
            Assert.Same(pushes[0].Presenter, pushes[1].Presenter);
        }

        [Fact]
        public async Task FertilNenhumNavigatesNowhere()
        {
            using var terminal = new TerminalFertil("0", TextWriter.Null);
            var configuracao = terminal.Container.GetRequiredService<FertilNenhum>();

            foreach (var unidade in Unidades) await Configuracoes.Executar(configuracao, unidade.Comando);

            // FertilNenhum's three commands complete without recording any navigation.
            Assert.Empty(terminal.Navegacao.History);
        }

        [Fact]
        public async Task TheOneProductHydraulicConfigurationInitializesTheFertilizerScreensParameters()
        {
            // Configuration "17" is resolved directly by type; running only the fertilizer command
            // must leave one history entry whose screen has its parameters initialized.
            using var terminal = new TerminalFertil("17", TextWriter.Null);
            var configuracao = terminal.Container.GetRequiredService<FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoNenhum>();

            await Configuracoes.Executar(configuracao, nameof(ConfiguracaoFertil.ExibirConfiguracaoFertil));

            var tela = Assert.IsType<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>>(terminal.Navegacao.History.Single().Model);
            Assert.True(tela.ParametrosInicializados);
        }

        [Theory]
        [MemberData(nameof(ConfiguracoesQueNavegam))]
        public async Task DisposingAConfigurationDisposesTheScreensItOpened(Type tipo)
        {
            using var terminal = new TerminalFertil("20", TextWriter.Null);
            var configuracao = (ConfiguracaoFertil)terminal.Container.GetRequiredService(tipo);
            foreach (var unidade in Unidades) await Configuracoes.Executar(configuracao, unidade.Comando);

            ((IDisposable)configuracao).Dispose();

            // Three pushes, one per unit, and no pops: the screens are disposed through their
            // models rather than by navigating back.
            Assert.Equal(3, terminal.Navegacao.History.Count);
            Assert.All(terminal.Navegacao.History, entrada => Assert.True(((PresentationModel<IdentidadeDispositivoControlando>)entrada.Model).IsDisposed));
        }
    }
}
