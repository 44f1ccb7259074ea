// The terminal's part: seeds the server stand-in, builds the container from the module's registrations and the
// terminal's, connects the controllers, starts the fertilizer app and then runs one command per input line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.TiposAplicacao;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarme;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarmeResumido;
using Solribex.Maquina.Controladores.ModeloAplicacao;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil.DependencyInversion;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarme.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarmeResumido.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Mathematics.Model.GeoMapping;
using Solribex.Mathematics.Model.TimeDate;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Terminal.Exemplo
{
    /// <summary>The fertilizer app with the thirteen configurations that its constraints name.</summary>
    public sealed class AplicativoFertilTerminal : AplicativoFertil<FertilNenhum,
        FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoNenhum,
        FertilMotorEletricoUmProdutoPulverizacaoNenhumVeiculoNenhum,
        FertilSimulado,
        FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoGuia,
        FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoGuia,
        FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoNenhum,
        FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoGuia,
        FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoNenhum,
        FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoGuia,
        FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoNenhum,
        FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoGuia,
        FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoNenhum>
    {
        /// <summary>
        /// When the container builds this app it must supply all thirteen factories from the
        /// registrations made in TerminalFertil's constructor; each factory is passed to the base
        /// in the same order as the type arguments above, so fabrica5, for example, goes with the
        /// sixth configuration type.
        /// </summary>
        public AplicativoFertilTerminal(Bus bus, MessageDialog messageDialog, NavigationController navigationController,
            SynchronizationContext synchronizationContext,
            Factory<PresenterBase<FertilNenhum, SessaoDoDispositivo, Void>> fabrica0,
            Factory<PresenterBase<FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoNenhum, SessaoDoDispositivo, Void>> fabrica1,
            Factory<PresenterBase<FertilMotorEletricoUmProdutoPulverizacaoNenhumVeiculoNenhum, SessaoDoDispositivo, Void>> fabrica2,
            Factory<PresenterBase<FertilSimulado, SessaoDoDispositivo, Void>> fabrica3,
            Factory<PresenterBase<FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoGuia, SessaoDoDispositivo, Void>> fabrica4,
            Factory<PresenterBase<FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoGuia, SessaoDoDispositivo, Void>> fabrica5,
            Factory<PresenterBase<FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoNenhum, SessaoDoDispositivo, Void>> fabrica6,
            Factory<PresenterBase<FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoGuia, SessaoDoDispositivo, Void>> fabrica7,
            Factory<PresenterBase<FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoNenhum, SessaoDoDispositivo, Void>> fabrica8,
            Factory<PresenterBase<FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoGuia, SessaoDoDispositivo, Void>> fabrica9,
            Factory<PresenterBase<FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoNenhum, SessaoDoDispositivo, Void>> fabrica10,
            Factory<PresenterBase<FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoGuia, SessaoDoDispositivo, Void>> fabrica11,
            Factory<PresenterBase<FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoNenhum, SessaoDoDispositivo, Void>> fabrica12)
            : base(bus, messageDialog, navigationController, synchronizationContext, fabrica0, fabrica1, fabrica2, fabrica3, fabrica4, fabrica5,
                fabrica6, fabrica7, fabrica8, fabrica9, fabrica10, fabrica11, fabrica12)
        {
        }
    }

    /// <summary>The terminal: its server, its container and its navigation, wired as at power-on.</summary>
    public sealed class TerminalFertil : IDisposable
    {
        /// <summary>The argument that leaves this terminal's device unregistered.</summary>
        public const string NaoCadastrado = "nao-cadastrado";

        /// <summary>
        /// The one device of this terminal, number 1; the server's session, the registration by
        /// argument and the checks in the constructor all use this same identity.
        /// </summary>
        public static readonly IdentidadeDispositivo Dispositivo = new IdentidadeDispositivo(1);

        /// <summary>
        /// A configuration number registers the device with that fertilization record; no argument registers it
        /// without a record; <see cref="NaoCadastrado"/> doesn't register it.
        /// </summary>
        public TerminalFertil(string argumento, TextWriter saida)
        {
            // The server starts out holding the terminal's session: session 1 of Dispositivo.
            Servidor = new ServidorEmMemoria(new SessaoDoDispositivo(new IdentidadeSessaoDoDispositivo(Dispositivo, 1)));
            // Only the exact text in NaoCadastrado skips registration; a null argument, meaning no
            // argument, still registers the device.
            if (argumento != NaoCadastrado) Servidor.CadastrarDispositivo(Dispositivo);
            // With "3" the device gets a fertilization record with configuration 3. With "abc",
            // uint.Parse throws FormatException here, before Main's loop and its catch are
            // reached, so the program stops; "-1" throws OverflowException in the same way.
            if (argumento != null && argumento != NaoCadastrado) Servidor.CadastrarAplicativoFertilizacao(Dispositivo, uint.Parse(argumento));
            // Alarms 1 to 3 of the fertilizer application type; the number typed after "alarme" or
            // "resumido" builds an identity of this same type.
            Servidor.CadastrarAlarme(new Alarme(new IdentidadeAlarme(FabricaIdentidadeTipoAplicacao.Fertil, 1), "Reservatorio vazio"));
            Servidor.CadastrarAlarme(new Alarme(new IdentidadeAlarme(FabricaIdentidadeTipoAplicacao.Fertil, 2), "Motor travado"));
            Servidor.CadastrarAlarme(new Alarme(new IdentidadeAlarme(FabricaIdentidadeTipoAplicacao.Fertil, 3), "Rotacao fora do limite"));

            // Registros gets the server and the output writer; its Controladores feed the device
            // monitor below.
            Registros = new RegistrosTerminal(Servidor, saida);
            var services = new ServiceCollection();
            // The module's registrations go in first and the terminal's after them; if both use
            // Add for the same service type, a single resolution gives the terminal's, because the
            // later registration wins.
            new ControladorModeloApresentacaoAplicativoFertil().ApplyTo(services);
            Registros.ApplyTo(services);
            // A singleton, so the container builds one app for its whole lifetime and gives that
            // same instance each time it is asked.
            services.AddSingleton<AplicativoFertilTerminal>();
            // The built provider belongs to the terminal and is disposed in Dispose.
            Container = services.BuildServiceProvider();

            // The controllers connect at power-on, before any screen starts.
            MonitorDispositivos.ColecaoDeColecaoApontamentoAlarme.Clear();
            // MonitorDispositivos is static and shared by every TerminalFertil in the process.
            // Without both clears, a second terminal would keep the first one's collections, and
            // ReportarAlarme's First could pick an older collection for the same device.
            MonitorDispositivos.ColecaoDeColecaoApontamentoAlarmeResumido.Clear();
            // Slots with no connected controller get no collection, so a report for their device
            // makes ReportarAlarme's First throw InvalidOperationException.
            foreach (var controlador in Registros.Controladores.Select(modelo => modelo.Controlador).Where(controlador => controlador != null))
            {
                // One collection of each kind per connected device, keyed by its device identity,
                // which is the key ReportarAlarme looks up.
                MonitorDispositivos.ColecaoDeColecaoApontamentoAlarme.Add(new ColecaoApontamentoAlarme(controlador.Identidade.IdentidadeDispositivo));
                MonitorDispositivos.ColecaoDeColecaoApontamentoAlarmeResumido.Add(new ColecaoApontamentoAlarmeResumido(controlador.Identidade.IdentidadeDispositivo));
            }
        }

        public ServidorEmMemoria Servidor { get; }

        public RegistrosTerminal Registros { get; }

        public ServiceProvider Container { get; }

        /// <summary>
        /// Read from the container on every access; it is one shared object only if the
        /// registrations make it a singleton.
        /// </summary>
        public NavigationController Navegacao => Container.GetRequiredService<NavigationController>();

        /// <summary>The configuration screen that was pushed last, or null.</summary>
        public ConfiguracaoFertil Configuracao =>
            Navegacao.History.LastOrDefault(entrada => entrada.Action == "push" && entrada.Model is ConfiguracaoFertil)?.Model as ConfiguracaoFertil;

        /// <summary>Opens the fertilizer app as the terminal does.</summary>
        public Task IniciarAsync() =>
            Navegacao.PushAsync(Container.GetRequiredService<Factory<PresenterBase<AplicativoFertilTerminal, Void, Void>>>().Create(), default(Void));

        /// <summary>A connected device reports an alarm, critical or summary, through the device monitor.</summary>
        public static void ReportarAlarme(IdentidadeDispositivo dispositivo, bool critico, IdentidadeAlarme alarme, float valor)
        {
            // The time is taken once, so it goes into the report's identity; both kinds of report
            // carry position zero.
            var dataHora = CoarseSolribexEpochDateTime.Now;
            // The flag picks the monitor collection: critical reports go to
            // ColecaoDeColecaoApontamentoAlarme, summary ones to the resumido collection.
            if (critico)
                MonitorDispositivos.ColecaoDeColecaoApontamentoAlarme.First(colecao => colecao.IdentidadeDispositivo == dispositivo).Alarmes
                    .Add(new ApontamentoAlarme(new IdentidadeApontamentoAlarme(alarme, dataHora), Position2D.Zero, valor));
            else
                MonitorDispositivos.ColecaoDeColecaoApontamentoAlarmeResumido.First(colecao => colecao.IdentidadeDispositivo == dispositivo).Alarmes
                    .Add(new ApontamentoAlarmeResumido(new IdentidadeApontamentoAlarmeResumido(alarme, dataHora), Position2D.Zero, valor));
        }

        /// <summary>
        /// Disposing the container also disposes the disposable services it created; Servidor and
        /// Registros are not disposed here.
        /// </summary>
        public void Dispose() => Container.Dispose();
    }

    public static class Program
    {
        /// <summary>
        /// The first command-line argument, or null when there is none, picks how the device is
        /// registered; after that, each input line is one command until end of input or "sair".
        /// </summary>
        public static async Task Main(string[] args)
        {
            // With using var, the container is disposed when Main ends, whether it ends normally
            // or by an exception.
            using var terminal = new TerminalFertil(args.FirstOrDefault(), Console.Out);
            // The app is started before any input is read, so the screens it pushes already exist
            // when the first command reads Configuracao.
            await terminal.IniciarAsync();
            string linha;
            // ReadLine gives null at end of input, which ends the loop; Trim lets "  sair " end it
            // too.
            while ((linha = Console.ReadLine()) != null && linha.Trim() != "sair")
            {
                try
                {
                    // With RemoveEmptyEntries, "shape  1   2" gives ["shape", "1", "2"], and an
                    // empty line gives an empty array.
                    await ExecutarAsync(terminal, linha.Split(' ', StringSplitOptions.RemoveEmptyEntries), Console.Out);
                }
                catch (FormatException)
                {
                    // Only FormatException is caught, so a bad number in a command reports the
                    // line and the loop goes on; any other exception leaves the loop and ends
                    // Main.
                    Console.WriteLine($"not a number in: {linha}");
                }
            }
        }

        private static async Task ExecutarAsync(TerminalFertil terminal, string[] partes, TextWriter saida)
        {
            // An empty line gives null, which matches no case and prints "unknown command: "
            // followed by nothing.
            var comando = partes.FirstOrDefault();
            // Read once per command; ExecutarAsync below uses this value, not a later one.
            var configuracao = terminal.Configuracao;
            // "voltar" pops whatever screen is on top, whether or not a configuration screen was
            // started.
            if (comando == "voltar")
            {
                await terminal.Navegacao.PopAsync();
                return;
            }
            // Every command here reads a member of configuracao, so without this guard a null
            // screen would throw NullReferenceException, which Main does not catch.
            if (configuracao == null && new[] { "fertil", "pulverizacao", "veiculo", "shape", "alarme", "resumido" }.Contains(comando))
            {
                saida.WriteLine("no configuration screen was started");
                return;
            }
            switch (comando)
            {
                // The three display commands are cast to SynchronizedCommand in Executar; an
                // ICommand of any other type throws InvalidCastException there.
                case "fertil": await Executar(configuracao.ExibirConfiguracaoFertil); break;
                case "pulverizacao": await Executar(configuracao.ExibirConfiguracaoPulverizacao); break;
                case "veiculo": await Executar(configuracao.ExibirConfiguracaoVeiculo); break;
                case "shape": await CarregarShapeAsync(terminal, configuracao, partes, saida); break;
                // Both commands share one method: "alarme" makes a critical report, "resumido" a
                // summary one.
                case "alarme": case "resumido": Alarme(configuracao, comando == "alarme", partes, saida); break;
                default: saida.WriteLine($"unknown command: {string.Join(' ', partes)}"); break;
            }
        }

        /// <summary>
        /// ExecuteAsync is awaited, unlike ICommand.Execute, so the next input line is read only
        /// after the command has finished.
        /// </summary>
        private static Task Executar(ICommand comando) => ((SynchronizedCommand)comando).ExecuteAsync();

        /// <summary>
        /// The invariant culture always reads "1.5" as 1.5, whatever the machine's culture. Its
        /// comma is a thousands separator, so "1,5" reads as 15; text that is not a number throws
        /// FormatException, which Main catches.
        /// </summary>
        private static float Numero(string texto) => float.Parse(texto, CultureInfo.InvariantCulture);

        private static async Task CarregarShapeAsync(TerminalFertil terminal, ConfiguracaoFertil configuracao, string[] partes, TextWriter saida)
        {
            var poligono = new List<Position2D>();
            // Numbers are paired from index 1: "shape 0 0 10 0 10 10" gives (0,0), (10,0) and
            // (10,10). An odd last number is dropped, so "shape 1 2 3" gives only (1,2), and
            // "shape" alone gives an empty polygon.
            for (int i = 1; i + 1 < partes.Length; i += 2) poligono.Add(new Position2D(Numero(partes[i]), Numero(partes[i + 1])));
            // The map holds exactly one polygon, the typed one, and is set on the screen before
            // the load command runs.
            var mapa = new ShapeMap(ShapeType.Poligono);
            mapa.Poligonos.Add(poligono);
            configuracao.ShapeMap = mapa;

            // The count before and after the command gives the number of messages it sent: 4
            // before and 6 after prints 2.
            int enviadas = terminal.Servidor.Recebidas.Count;
            await Executar(configuracao.ExibirCarregarShape);
            saida.WriteLine($"messages sent to the server: {terminal.Servidor.Recebidas.Count - enviadas}");
            // The map is then read back through the screen; a null result is reported as no
            // polygon.
            var lido = await configuracao.CarregarShapeAoInicializar();
            // The points of all polygons are joined into one line, separated by spaces.
            saida.WriteLine(lido == null ? "no polygon read back" : $"polygon read back: {string.Join(" ", lido.Poligonos.SelectMany(pontos => pontos))}");
        }

        private static void Alarme(ConfiguracaoFertil configuracao, bool critico, string[] partes, TextWriter saida)
        {
            // A report needs the command, the alarm number and a value, so "alarme 1" is refused;
            // partes[0] is present because an empty line never reaches here.
            if (partes.Length < 3)
            {
                saida.WriteLine($"incomplete command, wanted {partes[0]} <alarm> <value>: {string.Join(' ', partes)}");
                return;
            }
            // This is the controller of the screen's fertilizer slot; it is null when that slot
            // has none connected.
            var controlador = configuracao.ModeloAplicacaoControladorFertil.Controlador;
            if (controlador == null)
            {
                saida.WriteLine("no fertilizer controller is connected");
                return;
            }
            // "alarme 2 7.5" reports fertilizer alarm 2 with value 7.5 as a critical report from
            // the controller's device. An alarm number that is not an unsigned integer throws from
            // uint.Parse: FormatException is caught in Main, OverflowException is not.
            TerminalFertil.ReportarAlarme(controlador.Identidade.IdentidadeDispositivo, critico,
                new IdentidadeAlarme(FabricaIdentidadeTipoAplicacao.Fertil, uint.Parse(partes[1])), Numero(partes[2]));
            // The screen's state is printed right after the report is added, with no wait in
            // between.
            saida.WriteLine(critico ? $"UltimoAlarmeCritico: {configuracao.UltimoAlarmeCritico}" : $"UltimoAlarme: {configuracao.UltimoAlarme}");
            // Each list is printed as its name and count, then one indented line per entry; an
            // empty list prints only its header.
            foreach (var (nome, lista) in new[] { ("ListaAlarmesCriticos", configuracao.ListaAlarmesCriticos), ("ListaAlarmes", configuracao.ListaAlarmes), ("ListaTodosAlarmes", configuracao.ListaTodosAlarmes) })
            {
                saida.WriteLine($"{nome} ({lista.Count}):");
                foreach (var entrada in lista) saida.WriteLine($"  {entrada}");
            }
        }
    }
}
