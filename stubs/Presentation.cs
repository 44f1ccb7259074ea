// Stand-in for the maker's presentation framework: the presentation-model base, the message dialog, the
// navigation stack, commands, presenters and their factory. The terminal's real screens can't be had; here the
// dialog and the navigation stack record what they did and write it to a text writer.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Framework.Modelo;

namespace Solribex.Presentation.View
{
    using Solribex.Presentation.View.UseCase;

    /// <summary>The model behind one screen, started with an input of type TIn.</summary>
    public abstract class PresentationModel<TIn> : INotifyPropertyChanged, IDisposable
    {
        protected PresentationModel(Bus bus, MessageDialog messageDialog, NavigationController navigationController)
        {
            Bus = bus;
            MessageDialog = messageDialog;
            NavigationController = navigationController;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsDisposed { get; private set; }

        protected Bus Bus { get; }

        protected MessageDialog MessageDialog { get; }

        protected NavigationController NavigationController { get; }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected internal virtual Task OnRunStarting(TIn input) => Task.CompletedTask;

        protected internal virtual Task OnRunFinishing() => Task.CompletedTask;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) => IsDisposed = true;
    }

    public enum EventLevel
    {
        Error,
    }

    public sealed record DialogEntry(string Message, string Title, EventLevel? Level);

    public class MessageDialog
    {
        private readonly TextWriter saida;
        private readonly List<DialogEntry> shown = new List<DialogEntry>();

        public MessageDialog(TextWriter saida) => this.saida = saida;

        public IReadOnlyList<DialogEntry> Shown => shown;

        public Task ShowAsync(string message, string title) => Show(new DialogEntry(message, title, null));

        public Task ShowAsync(string message, string title, EventLevel level) => Show(new DialogEntry(message, title, level));

        private Task Show(DialogEntry entry)
        {
            shown.Add(entry);
            saida.WriteLine($"dialog [{entry.Title}] {entry.Message}");
            return Task.CompletedTask;
        }
    }

    /// <summary>One push or pop: the presenter, its model and the input the model was started with.</summary>
    public sealed record NavigationEntry(string Action, object Presenter, object Model, object Input);

    public class NavigationController
    {
        private readonly TextWriter saida;
        private readonly Stack<(NavigationEntry Entrada, Func<Task> Finalizar)> pilha = new Stack<(NavigationEntry, Func<Task>)>();
        private readonly List<NavigationEntry> history = new List<NavigationEntry>();

        public NavigationController(TextWriter saida) => this.saida = saida;

        public IReadOnlyList<NavigationEntry> History => history;

        public int Count => pilha.Count;

        /// <summary>
        /// Puts the presenter on the stack before its model starts, so the model may navigate back while it starts.
        /// </summary>
        public async Task PushAsync<TModel, TIn, TOut>(PresenterBase<TModel, TIn, TOut> presenter, TIn input)
            where TModel : PresentationModel<TIn>
        {
            var entrada = new NavigationEntry("push", presenter, presenter.ModeloApresentacao, input);
            pilha.Push((entrada, presenter.ModeloApresentacao.OnRunFinishing));
            Record(entrada);
            await presenter.ModeloApresentacao.OnRunStarting(input);
        }

        /// <summary>Takes the top presenter off the stack and finishes its model.</summary>
        public async Task PopAsync()
        {
            if (pilha.Count == 0) return;
            var (entrada, finalizar) = pilha.Pop();
            Record(entrada with { Action = "pop" });
            await finalizar();
        }

        private void Record(NavigationEntry entrada)
        {
            history.Add(entrada);
            saida.WriteLine($"{entrada.Action} {NomeTipo.De(entrada.Model.GetType())} <- {entrada.Input}");
        }
    }

    public sealed class SynchronizedCommand : ICommand
    {
        private readonly Func<Task> tarefa;

        public SynchronizedCommand(Func<Task> tarefa) => this.tarefa = tarefa;

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _ = ExecuteAsync();

        /// <summary>Runs the command's task, for a host that awaits it.</summary>
        public Task ExecuteAsync() => tarefa();
    }
}

namespace Solribex.Presentation.View.UseCase
{
    /// <summary>Shows one model's screen; disposing it disposes the model.</summary>
    public class PresenterBase<TModel, TIn, TOut> : IDisposable where TModel : PresentationModel<TIn>
    {
        public PresenterBase(TModel modeloApresentacao) => ModeloApresentacao = modeloApresentacao;

        public TModel ModeloApresentacao { get; }

        public void Dispose() => ModeloApresentacao.Dispose();
    }

    /// <summary>Creates a T through the container, its constructor's arguments resolved there.</summary>
    public class Factory<T>
    {
        private readonly IServiceProvider provider;

        public Factory(IServiceProvider provider) => this.provider = provider;

        public T Create() => ActivatorUtilities.CreateInstance<T>(provider);
    }
}
