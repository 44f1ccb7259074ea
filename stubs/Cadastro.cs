// Stand-in for the maker's register domains: the identity factories, the repositories that the screens call
// (each sends one message to the server, which keeps the data), the fertilizer goal types and the per-device
// collections of alarm reports.
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Aplicativos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados;

namespace Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.Aplicativos
{
    public static class FabricaIdentidadeAplicativo
    {
        public static IdentidadeAplicativo Fertilizacao => new IdentidadeAplicativo(1);
    }
}

namespace Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo
{
    /// <summary>A device's record of one application: its default configuration and its parameters.</summary>
    public sealed class DispositivoAplicativo<TParametros>
    {
        public IdentidadeConfiguracaoAplicativo ConfiguracaoPadrao { get; init; }
    }

    public enum AvisosDispositivoAplicativo
    {
        DispositivoNaoCadastrado,
    }
}

namespace Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.Trabalhos
{
    /// <summary>The codes that say what a serialized work information holds.</summary>
    public static class CodigosInformacaoTrabalho
    {
        public const ushort Vazia = 0;
        public const ushort ShapePoligono = 6;
    }
}

namespace Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.Trabalhos.Dados
{
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;

    public static class FabricaInformacaoSerializada
    {
        public static InformacaoSerializada Vazia => new InformacaoSerializada(CodigosInformacaoTrabalho.Vazia, new byte[0]);
    }
}

namespace Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.Aplicativos
{
    public sealed class ParametrosAplicativoFertilizacao
    {
    }
}

namespace Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.DispositivoAplicativos
{
    using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo;
    using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.Aplicativos;

    /// <summary>Gets a device's fertilization record, or creates it with the default configuration 0.</summary>
    public sealed record ObterOuInicializarDispositivoAplicativoFertilizacao(IdentidadeDispositivo Destino, IdentidadeDispositivo IdentidadeDispositivo);

    public static class RepositorioDispositivoAplicativoFertilizacao
    {
        public static Task<Result<DispositivoAplicativo<ParametrosAplicativoFertilizacao>, AvisosDispositivoAplicativo>> ObterOuInicializar(
            Bus bus, IdentidadeDispositivo destino, IdentidadeDispositivo identidadeDispositivo) =>
            bus.Send<Result<DispositivoAplicativo<ParametrosAplicativoFertilizacao>, AvisosDispositivoAplicativo>>(
                new ObterOuInicializarDispositivoAplicativoFertilizacao(destino, identidadeDispositivo));
    }
}

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.TiposAplicacao
{
    public static class FabricaIdentidadeTipoAplicacao
    {
        public static IdentidadeTipoAplicacao Fertil => new IdentidadeTipoAplicacao(1);

        public static IdentidadeTipoAplicacao Pulverizacao => new IdentidadeTipoAplicacao(2);
    }
}

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.TrabalhosPorAplicacao
{
    /// <summary>Gets a device's work per application.</summary>
    public sealed record ObterTrabalhoPorAplicacao<TSensor, TAlarme, TIndicador>(IdentidadeDispositivo IdentidadeDispositivo, IdentidadeTrabalhoPorAplicacao Identidade);

    /// <summary>Gets a device's work per application, or creates it empty.</summary>
    public sealed record ObterOuInicializarTrabalhoPorAplicacao<TSensor, TAlarme, TIndicador>(IdentidadeDispositivo IdentidadeDispositivo, IdentidadeTrabalhoPorAplicacao Identidade);

    public static class RepositorioTrabalhoPorAplicacao
    {
        public static Task<Result<TrabalhoPorAplicacao<TSensor, TAlarme, TIndicador>, AvisosTrabalhoPorAplicacao>> Obter<TSensor, TAlarme, TIndicador>(
            Bus bus, IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalhoPorAplicacao identidade, CancellationToken cancellationToken) =>
            bus.Send<Result<TrabalhoPorAplicacao<TSensor, TAlarme, TIndicador>, AvisosTrabalhoPorAplicacao>>(
                new ObterTrabalhoPorAplicacao<TSensor, TAlarme, TIndicador>(identidadeDispositivo, identidade), cancellationToken);

        public static Task<Result<TrabalhoPorAplicacao<TSensor, TAlarme, TIndicador>, AvisosTrabalhoPorAplicacao>> ObterOuInicializar<TSensor, TAlarme, TIndicador>(
            Bus bus, IdentidadeDispositivo identidadeDispositivo, IdentidadeTrabalhoPorAplicacao identidade, CancellationToken cancellationToken) =>
            bus.Send<Result<TrabalhoPorAplicacao<TSensor, TAlarme, TIndicador>, AvisosTrabalhoPorAplicacao>>(
                new ObterOuInicializarTrabalhoPorAplicacao<TSensor, TAlarme, TIndicador>(identidadeDispositivo, identidade), cancellationToken);
    }
}

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Alarmes
{
    public sealed class MetasAlarmeFertil
    {
    }
}

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Indicadores
{
    public sealed class MetasIndicadorFertil
    {
    }
}

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Sensores
{
    public sealed class MetasSensorFertil
    {
    }
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarme
{
    using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarme.Dados;

    /// <summary>The alarm reports of one device.</summary>
    public sealed class ColecaoApontamentoAlarme
    {
        public ColecaoApontamentoAlarme(IdentidadeDispositivo identidadeDispositivo) => IdentidadeDispositivo = identidadeDispositivo;

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public ObservableCollection<ApontamentoAlarme> Alarmes { get; } = new ObservableCollection<ApontamentoAlarme>();
    }
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarmeResumido
{
    using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarmeResumido.Dados;

    /// <summary>The summary alarm reports of one device.</summary>
    public sealed class ColecaoApontamentoAlarmeResumido
    {
        public ColecaoApontamentoAlarmeResumido(IdentidadeDispositivo identidadeDispositivo) => IdentidadeDispositivo = identidadeDispositivo;

        public IdentidadeDispositivo IdentidadeDispositivo { get; }

        public ObservableCollection<ApontamentoAlarmeResumido> Alarmes { get; } = new ObservableCollection<ApontamentoAlarmeResumido>();
    }
}
