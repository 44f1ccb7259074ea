// Stand-in for the terminal host and the machine's server, which can't be had: an in-memory server that answers,
// at once, each message that the fertilizer app sends, and the registrations with which the terminal hands the
// module its bus, dialog, navigation, controllers, settings screens and factories.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Framework.Modelo;
using Solribex.Framework.Modelo.Consulta;
using Solribex.Infraestrutura.Dependency;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.Aplicativos;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.Trabalhos;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.Trabalhos.Dados;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.Aplicativos;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.DispositivoAplicativos;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.TrabalhosPorAplicacao;
using Solribex.Maquina.Controladores.ModeloAplicacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Fertil;
using Solribex.Maquina.Controladores.ModeloApresentacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloApresentacao.Veiculo;
using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao;
using Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Mathematics.Model.GeoMapping;
using Solribex.Mathematics.Model.TimeDate;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Terminal
{
    /// <summary>
    /// The server, in memory: registered devices, each device's fertilization record, the alarms' names, the works
    /// per application and the terminal's session. A message it doesn't answer throws.
    /// </summary>
    public sealed class ServidorEmMemoria : Bus
    {
        private readonly HashSet<IdentidadeDispositivo> dispositivos = new HashSet<IdentidadeDispositivo>();
        private readonly Dictionary<IdentidadeDispositivo, DispositivoAplicativo<ParametrosAplicativoFertilizacao>> aplicativosFertilizacao =
            new Dictionary<IdentidadeDispositivo, DispositivoAplicativo<ParametrosAplicativoFertilizacao>>();
        private readonly List<Alarme> alarmes = new List<Alarme>();
        private readonly Dictionary<IdentidadeTrabalhoPorAplicacao, TrabalhoPorAplicacao> trabalhos = new Dictionary<IdentidadeTrabalhoPorAplicacao, TrabalhoPorAplicacao>();
        private readonly List<object> recebidas = new List<object>();

        public ServidorEmMemoria(SessaoDoDispositivo sessao) => Sessao = sessao;

        public SessaoDoDispositivo Sessao { get; }

        public IReadOnlyList<object> Recebidas => recebidas;

        public IReadOnlyDictionary<IdentidadeDispositivo, DispositivoAplicativo<ParametrosAplicativoFertilizacao>> AplicativosFertilizacao => aplicativosFertilizacao;

        public IReadOnlyDictionary<IdentidadeTrabalhoPorAplicacao, TrabalhoPorAplicacao> Trabalhos => trabalhos;

        public void CadastrarDispositivo(IdentidadeDispositivo dispositivo) => dispositivos.Add(dispositivo);

        public void CadastrarAplicativoFertilizacao(IdentidadeDispositivo dispositivo, uint configuracaoPadrao) =>
            aplicativosFertilizacao[dispositivo] = NovoAplicativoFertilizacao(configuracaoPadrao);

        public void CadastrarAlarme(Alarme alarme) => alarmes.Add(alarme);

        public override Task<T> Send<T>(object mensagem, CancellationToken cancellationToken = default)
        {
            recebidas.Add(mensagem);
            return Task.FromResult((T)Responder((dynamic)mensagem));
        }

        public override Task Send(object mensagem, CancellationToken cancellationToken = default)
        {
            recebidas.Add(mensagem);
            Responder((dynamic)mensagem);
            return Task.CompletedTask;
        }

        private static DispositivoAplicativo<ParametrosAplicativoFertilizacao> NovoAplicativoFertilizacao(uint configuracaoPadrao) =>
            new DispositivoAplicativo<ParametrosAplicativoFertilizacao>
            {
                ConfiguracaoPadrao = new IdentidadeConfiguracaoAplicativo(FabricaIdentidadeAplicativo.Fertilizacao, configuracaoPadrao),
            };

        private object Responder(object mensagem) =>
            throw new InvalidOperationException($"The server doesn't answer {NomeTipo.De(mensagem.GetType())}.");

        private SessaoDoDispositivo Responder(ObterSessaoDoDispositivoAtual _) => Sessao;

        private Result<PaginaResultado<Alarme>, AvisosAlarme> Responder(ObterTodosAlarmesTipoAplicacao mensagem) =>
            new PaginaResultado<Alarme>(alarmes.Where(alarme => alarme.Identidade.IdentidadeTipoAplicacao == mensagem.IdentidadeTipoAplicacao)
                .Skip((int)Math.Min((long)mensagem.Pagina * mensagem.TamanhoPagina, int.MaxValue)).Take(mensagem.TamanhoPagina).ToArray());

        private Result<DispositivoAplicativo<ParametrosAplicativoFertilizacao>, AvisosDispositivoAplicativo> Responder(
            ObterOuInicializarDispositivoAplicativoFertilizacao mensagem)
        {
            if (!dispositivos.Contains(mensagem.IdentidadeDispositivo)) return AvisosDispositivoAplicativo.DispositivoNaoCadastrado;
            if (!aplicativosFertilizacao.TryGetValue(mensagem.IdentidadeDispositivo, out var registro))
                aplicativosFertilizacao[mensagem.IdentidadeDispositivo] = registro = NovoAplicativoFertilizacao(0);
            return registro;
        }

        private Result<TrabalhoPorAplicacao<TS, TA, TI>, AvisosTrabalhoPorAplicacao> Responder<TS, TA, TI>(ObterTrabalhoPorAplicacao<TS, TA, TI> mensagem)
        {
            if (!dispositivos.Contains(mensagem.IdentidadeDispositivo)) return AvisosTrabalhoPorAplicacao.DispositivoDesconhecido;
            return trabalhos.GetValueOrDefault(mensagem.Identidade) is TrabalhoPorAplicacao<TS, TA, TI> trabalho
                ? trabalho
                : AvisosTrabalhoPorAplicacao.TrabalhoNaoEncontrado;
        }

        private Result<TrabalhoPorAplicacao<TS, TA, TI>, AvisosTrabalhoPorAplicacao> Responder<TS, TA, TI>(ObterOuInicializarTrabalhoPorAplicacao<TS, TA, TI> mensagem)
        {
            if (!dispositivos.Contains(mensagem.IdentidadeDispositivo)) return AvisosTrabalhoPorAplicacao.DispositivoDesconhecido;
            if (trabalhos.GetValueOrDefault(mensagem.Identidade) is TrabalhoPorAplicacao<TS, TA, TI> existente) return existente;
            var novo = new TrabalhoPorAplicacao<TS, TA, TI>(mensagem.Identidade, FabricaInformacaoSerializada.Vazia, FabricaInformacaoSerializada.Vazia,
                CoarseSolribexEpochDateTime.Now, null, default, default, default, default, default, default);
            trabalhos[mensagem.Identidade] = novo;
            return novo;
        }

        private void Responder(AlterarTrabalhoPorAplicacao mensagem) => trabalhos[mensagem.TrabalhoPorAplicacao.Identidade] = mensagem.TrabalhoPorAplicacao;

        private Result<InformacaoSerializada, AvisosTrabalho> Responder(ObterInformacaoSerializada<InformacaoShapePoligono> mensagem) =>
            new InformacaoSerializada(CodigosInformacaoTrabalho.ShapePoligono, JsonSerializer.SerializeToUtf8Bytes(mensagem.Informacao));

        private Result<InformacaoShapePoligono, AvisosTrabalho> Responder(ObterInformacaoTrabalho<InformacaoShapePoligono> mensagem) =>
            mensagem.InformacaoSerializada.Code == CodigosInformacaoTrabalho.ShapePoligono
                ? JsonSerializer.Deserialize<InformacaoShapePoligono>(mensagem.InformacaoSerializada.Dados)
                : AvisosTrabalho.CodigoDesconhecido;
    }

    /// <summary>
    /// What the terminal hands the module: the server as the bus, one dialog, one navigation stack, a
    /// synchronization context, the controller models, the units' settings screens and the factories. The connected
    /// controllers' devices are registered on the server, and each one's work session points to its own work.
    /// </summary>
    public sealed class RegistrosTerminal : ImmutableContainerBuilder
    {
        public RegistrosTerminal(ServidorEmMemoria servidor, TextWriter saida) : this(servidor, saida, CriarControladores())
        {
        }

        private RegistrosTerminal(ServidorEmMemoria servidor, TextWriter saida, ModeloAplicacaoControlador[] controladores)
            : base(Registros(servidor, saida, controladores))
        {
            Controladores = controladores;
            foreach (var modelo in controladores.Where(modelo => modelo.Controlador != null))
                servidor.CadastrarDispositivo(modelo.Controlador.Identidade.IdentidadeDispositivo);
        }

        public IReadOnlyList<ModeloAplicacaoControlador> Controladores { get; }

        private static IEnumerable<ContainerRegistration> Registros(ServidorEmMemoria servidor, TextWriter saida, ModeloAplicacaoControlador[] controladores)
        {
            yield return Instancia(typeof(Bus), servidor);
            yield return Instancia(typeof(MessageDialog), new MessageDialog(saida));
            yield return Instancia(typeof(NavigationController), new NavigationController(saida));
            yield return Instancia(typeof(SynchronizationContext), new SynchronizationContext());
            foreach (var modelo in controladores) yield return Instancia(modelo.GetType(), modelo);
            yield return new ContainerRegistration(ServiceDescriptor.Singleton(typeof(Factory<>), typeof(Factory<>)));
            foreach (ImmutableContainerBuilder telas in new ImmutableContainerBuilder[] {
                new ControladorModeloApresentacaoConfiguracaoFertil(),
                new ControladorModeloApresentacaoConfiguracaoPulverizacao(),
                new ControladorModeloApresentacaoConfiguracaoVeiculo() })
            {
                foreach (var registro in telas.Registrations) yield return registro;
            }
        }

        private static ContainerRegistration Instancia(Type tipo, object instancia) => new ContainerRegistration(ServiceDescriptor.Singleton(tipo, instancia));

        private static ModeloAplicacaoControlador[] CriarControladores() => new ModeloAplicacaoControlador[]
        {
            Modelo<ModeloAplicacaoControladorFertilNenhum>(100, false),
            Modelo<ModeloAplicacaoControladorFertilMotorHidraulico>(101, true),
            Modelo<ModeloAplicacaoControladorFertilMotorEletrico>(102, true),
            Modelo<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>(103, true),
            Modelo<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>(104, true),
            Modelo<ModeloAplicacaoControladorFertilSimulado>(105, true),
            Modelo<ModeloAplicacaoControladorPulverizacaoNenhum>(200, false),
            Modelo<ModeloAplicacaoControladorPulverizacaoTransistor>(201, true),
            Modelo<ModeloAplicacaoControladorPulverizacaoPonteH>(202, true),
            Modelo<ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos>(203, true),
            Modelo<ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos>(204, true),
            Modelo<ModeloAplicacaoControladorPulverizacaoSimulado>(205, true),
            Modelo<ModeloAplicacaoControladorVeiculoNenhum>(300, false),
            Modelo<ModeloAplicacaoControladorVeiculoGuia>(301, true),
        };

        private static T Modelo<T>(uint dispositivo, bool conectado) where T : ModeloAplicacaoControlador, new()
        {
            var identidade = new IdentidadeDispositivoControlando(new IdentidadeDispositivo(dispositivo));
            var trabalho = new IdentidadeTrabalhoPorAplicacao(new IdentidadeTrabalho(identidade.IdentidadeDispositivo, 1));
            return new T
            {
                Identidade = identidade,
                Controlador = conectado ? new Controlador(identidade, new ConfiguracaoControlador(new SessaoDeTrabalho(trabalho))) : null,
            };
        }
    }
}
