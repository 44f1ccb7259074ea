// Stand-in for the maker's framework core: the empty value type, the task helpers, the message bus contract,
// its result type and the paged query result. The real framework can't be had.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex
{
    /// <summary>The empty value: the input or output of a screen that takes or gives nothing.</summary>
    public readonly struct Void
    {
    }

    public static class TaskExtensions
    {
        /// <summary>Continues on the captured synchronization context.</summary>
        public static ConfiguredTaskAwaitable WithSync(this Task task) => task.ConfigureAwait(true);

        public static ConfiguredTaskAwaitable<T> WithSync<T>(this Task<T> task) => task.ConfigureAwait(true);

        /// <summary>Continues off the captured synchronization context.</summary>
        public static ConfiguredTaskAwaitable NoSync(this Task task) => task.ConfigureAwait(false);

        public static ConfiguredTaskAwaitable<T> NoSync<T>(this Task<T> task) => task.ConfigureAwait(false);
    }
}

namespace Solribex.Framework.Aplicacao.Messaging
{
    /// <summary>Sends a message to whoever answers it.</summary>
    public abstract class Bus
    {
        public abstract Task<T> Send<T>(object mensagem, CancellationToken cancellationToken = default);

        public abstract Task Send(object mensagem, CancellationToken cancellationToken = default);
    }

    /// <summary>A value, or the warning that says why there is none.</summary>
    public readonly struct Result<T, TAviso>
    {
        private readonly bool temValor;
        private readonly T valor;
        private readonly TAviso aviso;

        private Result(bool temValor, T valor, TAviso aviso)
        {
            this.temValor = temValor;
            this.valor = valor;
            this.aviso = aviso;
        }

        public static implicit operator Result<T, TAviso>(T valor) => new Result<T, TAviso>(true, valor, default);

        public static implicit operator Result<T, TAviso>(TAviso aviso) => new Result<T, TAviso>(false, default, aviso);

        public bool TryGetValue(out T value, out TAviso warning)
        {
            value = valor;
            warning = aviso;
            return temValor;
        }
    }
}

namespace Solribex.Framework.Modelo
{
    public static class NomeTipo
    {
        /// <summary>The type's name as C# writes it, generic arguments included.</summary>
        public static string De(Type tipo)
        {
            if (!tipo.IsGenericType) return tipo.Name;
            var argumentos = string.Join(", ", Array.ConvertAll(tipo.GetGenericArguments(), De));
            return $"{tipo.Name.Substring(0, tipo.Name.IndexOf('`'))}<{argumentos}>";
        }
    }
}

namespace Solribex.Framework.Modelo.Consulta
{
    public sealed class PaginaResultado<T>
    {
        public PaginaResultado(IReadOnlyList<T> itens) => Itens = itens;

        public IReadOnlyList<T> Itens { get; }
    }
}
