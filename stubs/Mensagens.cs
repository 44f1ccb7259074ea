// Stand-in for the machine's message contracts: the identities and data that the terminal, the controllers and
// the server exchange, and the messages sent to the server. Identities are records, compared by value.
using System;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Mathematics.Model.TimeDate;

namespace Solribex.Maquina.Mensagens.ModuloCapacidade.Aplicativos.Dados
{
    public sealed record IdentidadeAplicativo(uint Valor);
}

namespace Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados
{
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Aplicativos.Dados;

    public sealed record IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo IdentidadeAplicativo, uint Valor);
}

namespace Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados
{
    public sealed record IdentidadeDispositivo(uint Valor)
    {
        /// <summary>The server's own identity.</summary>
        public static IdentidadeDispositivo Servidor => new IdentidadeDispositivo(0);
    }
}

namespace Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados
{
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;

    public sealed record IdentidadeTrabalho(IdentidadeDispositivo IdentidadeDispositivo, uint Numero);

    /// <summary>Data the server serialized: a code that says what it holds, and its bytes.</summary>
    public sealed class InformacaoSerializada
    {
        public InformacaoSerializada(ushort code, byte[] dados)
        {
            Code = code;
            Dados = dados;
        }

        public ushort Code { get; }

        public byte[] Dados { get; }

        public InformacaoSerializada Clone() => new InformacaoSerializada(Code, (byte[])Dados.Clone());
    }

    public enum AvisosTrabalho
    {
        CodigoDesconhecido,
    }
}

namespace Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos
{
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;

    /// <summary>Asks the server to serialize a work's information.</summary>
    public sealed record ObterInformacaoSerializada<T>(IdentidadeDispositivo IdentidadeDispositivo, T Informacao);

    /// <summary>Asks the server to read serialized information back.</summary>
    public sealed record ObterInformacaoTrabalho<T>(IdentidadeDispositivo IdentidadeDispositivo, InformacaoSerializada InformacaoSerializada);
}

namespace Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao.Dados
{
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;

    /// <summary>The part of a work that one application does; a class, since a record may declare no Clone.</summary>
    public sealed class IdentidadeTrabalhoPorAplicacao : IEquatable<IdentidadeTrabalhoPorAplicacao>
    {
        public IdentidadeTrabalhoPorAplicacao(IdentidadeTrabalho identidadeTrabalho) => IdentidadeTrabalho = identidadeTrabalho;

        public IdentidadeTrabalho IdentidadeTrabalho { get; }

        public IdentidadeTrabalhoPorAplicacao Clone() => new IdentidadeTrabalhoPorAplicacao(IdentidadeTrabalho);

        public bool Equals(IdentidadeTrabalhoPorAplicacao outra) => outra is not null && IdentidadeTrabalho == outra.IdentidadeTrabalho;

        public override bool Equals(object obj) => Equals(obj as IdentidadeTrabalhoPorAplicacao);

        public override int GetHashCode() => IdentidadeTrabalho?.GetHashCode() ?? 0;
    }

    /// <summary>What every work per application holds, whatever its goals' types.</summary>
    public abstract class TrabalhoPorAplicacao
    {
        protected TrabalhoPorAplicacao(IdentidadeTrabalhoPorAplicacao identidade, InformacaoSerializada informacaoPlanejamento,
            InformacaoSerializada informacaoExecucao, CoarseSolribexEpochDateTime dataInicio, CoarseSolribexEpochDateTime? dataFim)
        {
            Identidade = identidade;
            InformacaoPlanejamento = informacaoPlanejamento;
            InformacaoExecucao = informacaoExecucao;
            DataInicio = dataInicio;
            DataFim = dataFim;
        }

        public IdentidadeTrabalhoPorAplicacao Identidade { get; }

        public InformacaoSerializada InformacaoPlanejamento { get; }

        public InformacaoSerializada InformacaoExecucao { get; }

        public CoarseSolribexEpochDateTime DataInicio { get; }

        public CoarseSolribexEpochDateTime? DataFim { get; }
    }

    public sealed class TrabalhoPorAplicacao<TSensor, TAlarme, TIndicador> : TrabalhoPorAplicacao
    {
        public TrabalhoPorAplicacao(IdentidadeTrabalhoPorAplicacao identidade, InformacaoSerializada informacaoPlanejamento,
            InformacaoSerializada informacaoExecucao, CoarseSolribexEpochDateTime dataInicio, CoarseSolribexEpochDateTime? dataFim,
            TSensor metaSensor, TAlarme metaAlarme, TIndicador metaIndicador, TSensor resumoSensor, TAlarme resumoAlarme, TIndicador resumoIndicador)
            : base(identidade, informacaoPlanejamento, informacaoExecucao, dataInicio, dataFim)
        {
            MetaSensor = metaSensor;
            MetaAlarme = metaAlarme;
            MetaIndicador = metaIndicador;
            ResumoSensor = resumoSensor;
            ResumoAlarme = resumoAlarme;
            ResumoIndicador = resumoIndicador;
        }

        public TSensor MetaSensor { get; }

        public TAlarme MetaAlarme { get; }

        public TIndicador MetaIndicador { get; }

        public TSensor ResumoSensor { get; }

        public TAlarme ResumoAlarme { get; }

        public TIndicador ResumoIndicador { get; }

        /// <summary>A copy of this work, to be sent in a change.</summary>
        public TrabalhoPorAplicacao CriarTrabalhoPorAplicacao() =>
            new TrabalhoPorAplicacao<TSensor, TAlarme, TIndicador>(Identidade.Clone(), InformacaoPlanejamento.Clone(), InformacaoExecucao.Clone(),
                DataInicio, DataFim, MetaSensor, MetaAlarme, MetaIndicador, ResumoSensor, ResumoAlarme, ResumoIndicador);
    }

    public enum AvisosTrabalhoPorAplicacao
    {
        DispositivoDesconhecido,
        TrabalhoNaoEncontrado,
    }
}

namespace Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao
{
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
    using Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao.Dados;

    /// <summary>Stores a changed work per application.</summary>
    public sealed record AlterarTrabalhoPorAplicacao(IdentidadeDispositivo IdentidadeDispositivo, TrabalhoPorAplicacao TrabalhoPorAplicacao);
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados
{
    public sealed record IdentidadeTipoAplicacao(uint Valor);
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados
{
    using Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados;

    public sealed record IdentidadeAlarme(IdentidadeTipoAplicacao IdentidadeTipoAplicacao, uint Numero)
    {
        public IdentidadeAlarme() : this(null, 0)
        {
        }
    }

    public sealed record Alarme(IdentidadeAlarme Identidade, string Nome);

    public enum AvisosAlarme
    {
    }
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.Alarmes
{
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
    using Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados;

    /// <summary>Asks for one page of the alarms of an application type.</summary>
    public sealed record ObterTodosAlarmesTipoAplicacao(IdentidadeDispositivo IdentidadeDispositivo, IdentidadeTipoAplicacao IdentidadeTipoAplicacao, int Pagina, int TamanhoPagina);
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados
{
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;

    /// <summary>The device that a controller model drives.</summary>
    public sealed record IdentidadeDispositivoControlando(IdentidadeDispositivo IdentidadeDispositivo);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarme.Dados
{
    using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados;

    public sealed record IdentidadeApontamentoAlarme(IdentidadeAlarme IdentidadeAlarme, CoarseSolribexEpochDateTime DataHora);

    /// <summary>An alarm that a device reported, where and with what value.</summary>
    public sealed record ApontamentoAlarme(IdentidadeApontamentoAlarme Identidade, Position2D Geometria, float Valor);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarmeResumido.Dados
{
    using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados;

    public sealed record IdentidadeApontamentoAlarmeResumido(IdentidadeAlarme IdentidadeAlarme, CoarseSolribexEpochDateTime DataHora);

    /// <summary>The summary of an alarm that a device reported.</summary>
    public sealed record ApontamentoAlarmeResumido(IdentidadeApontamentoAlarmeResumido Identidade, Position2D Geometria, float Valor);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados
{
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;

    public sealed record IdentidadeSessaoDoDispositivo(IdentidadeDispositivo IdentidadeDispositivo, uint Numero);

    /// <summary>A device's working session on the terminal.</summary>
    public sealed record SessaoDoDispositivo(IdentidadeSessaoDoDispositivo Identidade);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo
{
    /// <summary>Asks the server for the terminal's current session.</summary>
    public sealed record ObterSessaoDoDispositivoAtual;
}
