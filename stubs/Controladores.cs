// Stand-in for the terminal's controller layer and the maker's screen bases: the models of the controllers that
// the terminal drives, the device monitor, the units' settings screens (with the builders that register them)
// and the bases of an app and of its configuration screens. The machine's controllers can't be had.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Infraestrutura.Dependency;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Presentation.View;

namespace Solribex.Maquina.Controladores.ModeloAplicacao
{
    using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarme;
    using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarmeResumido;
    using Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao.Dados;

    public sealed record SessaoDeTrabalho(IdentidadeTrabalhoPorAplicacao IdentidadeTrabalhoPorAplicacaoApontado);

    public sealed record ConfiguracaoControlador(SessaoDeTrabalho SessaoDeTrabalho);

    /// <summary>A controller connected to the terminal, and the work its session points to.</summary>
    public sealed record Controlador(IdentidadeDispositivoControlando Identidade, ConfiguracaoControlador ConfiguracaoControlador);

    /// <summary>The model of one controller slot of the terminal.</summary>
    public abstract class ModeloAplicacaoControlador
    {
        public IdentidadeDispositivoControlando Identidade { get; init; }

        /// <summary>The connected controller, or null when none is connected.</summary>
        public Controlador Controlador { get; set; }
    }

    /// <summary>The alarm reports of every connected device, one collection per device.</summary>
    public static class MonitorDispositivos
    {
        public static ObservableCollection<ColecaoApontamentoAlarme> ColecaoDeColecaoApontamentoAlarme { get; } =
            new ObservableCollection<ColecaoApontamentoAlarme>();

        public static ObservableCollection<ColecaoApontamentoAlarmeResumido> ColecaoDeColecaoApontamentoAlarmeResumido { get; } =
            new ObservableCollection<ColecaoApontamentoAlarmeResumido>();
    }
}

namespace Solribex.Maquina.Controladores.ModeloAplicacao.Fertil
{
    public abstract class ModeloAplicacaoControladorFertil : ModeloAplicacaoControlador { }

    public class ModeloAplicacaoControladorFertilNenhum : ModeloAplicacaoControladorFertil { }

    public class ModeloAplicacaoControladorFertilMotorHidraulico : ModeloAplicacaoControladorFertil { }

    public class ModeloAplicacaoControladorFertilMotorEletrico : ModeloAplicacaoControladorFertil { }

    public class ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos : ModeloAplicacaoControladorFertil { }

    public class ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos : ModeloAplicacaoControladorFertil { }

    public class ModeloAplicacaoControladorFertilSimulado : ModeloAplicacaoControladorFertil { }
}

namespace Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao
{
    public abstract class ModeloAplicacaoControladorPulverizacao : ModeloAplicacaoControlador { }

    public class ModeloAplicacaoControladorPulverizacaoNenhum : ModeloAplicacaoControladorPulverizacao { }

    public class ModeloAplicacaoControladorPulverizacaoTransistor : ModeloAplicacaoControladorPulverizacao { }

    public class ModeloAplicacaoControladorPulverizacaoPonteH : ModeloAplicacaoControladorPulverizacao { }

    public class ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos : ModeloAplicacaoControladorPulverizacao { }

    public class ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos : ModeloAplicacaoControladorPulverizacao { }

    public class ModeloAplicacaoControladorPulverizacaoSimulado : ModeloAplicacaoControladorPulverizacao { }
}

namespace Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo
{
    public abstract class ModeloAplicacaoControladorVeiculo : ModeloAplicacaoControlador { }

    public class ModeloAplicacaoControladorVeiculoNenhum : ModeloAplicacaoControladorVeiculo { }

    public class ModeloAplicacaoControladorVeiculoGuia : ModeloAplicacaoControladorVeiculo { }
}

namespace Solribex.Maquina.Controladores.ModeloApresentacao
{
    using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
    using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
    using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;

    /// <summary>The settings screen of a fertilizer unit, started with its controller's identity.</summary>
    public class ModeloApresentacaoConfiguracaoFertil<T> : PresentationModel<IdentidadeDispositivoControlando>
        where T : ModeloAplicacaoControladorFertil
    {
        public ModeloApresentacaoConfiguracaoFertil(Bus bus, MessageDialog messageDialog, NavigationController navigationController)
            : base(bus, messageDialog, navigationController)
        {
        }

        public bool ParametrosInicializados { get; private set; }

        public void InicializarParametros() => ParametrosInicializados = true;
    }

    /// <summary>The settings screen of a sprayer unit, started with its controller's identity.</summary>
    public class ModeloApresentacaoConfiguracaoPulverizacao<T> : PresentationModel<IdentidadeDispositivoControlando>
        where T : ModeloAplicacaoControladorPulverizacao
    {
        public ModeloApresentacaoConfiguracaoPulverizacao(Bus bus, MessageDialog messageDialog, NavigationController navigationController)
            : base(bus, messageDialog, navigationController)
        {
        }
    }

    /// <summary>The settings screen of a vehicle unit, started with its controller's identity.</summary>
    public class ModeloApresentacaoConfiguracaoVeiculo<T> : PresentationModel<IdentidadeDispositivoControlando>
        where T : ModeloAplicacaoControladorVeiculo
    {
        public ModeloApresentacaoConfiguracaoVeiculo(Bus bus, MessageDialog messageDialog, NavigationController navigationController)
            : base(bus, messageDialog, navigationController)
        {
        }
    }

    /// <summary>Registers a settings screen: a new one each time one is asked for.</summary>
    public abstract class ControladorModeloApresentacaoConfiguracao : ImmutableContainerBuilder
    {
        protected ControladorModeloApresentacaoConfiguracao(Type tela)
            : base(new[] { new ContainerRegistration(ServiceDescriptor.Transient(tela, tela)) })
        {
        }
    }
}

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Fertil
{
    public sealed class ControladorModeloApresentacaoConfiguracaoFertil : ControladorModeloApresentacaoConfiguracao
    {
        public ControladorModeloApresentacaoConfiguracaoFertil() : base(typeof(ModeloApresentacaoConfiguracaoFertil<>)) { }
    }
}

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Pulverizacao
{
    public sealed class ControladorModeloApresentacaoConfiguracaoPulverizacao : ControladorModeloApresentacaoConfiguracao
    {
        public ControladorModeloApresentacaoConfiguracaoPulverizacao() : base(typeof(ModeloApresentacaoConfiguracaoPulverizacao<>)) { }
    }
}

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Veiculo
{
    public sealed class ControladorModeloApresentacaoConfiguracaoVeiculo : ControladorModeloApresentacaoConfiguracao
    {
        public ControladorModeloApresentacaoConfiguracaoVeiculo() : base(typeof(ModeloApresentacaoConfiguracaoVeiculo<>)) { }
    }
}

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos
{
    using Solribex.Maquina.Controladores.ModeloAplicacao;
    using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
    using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
    using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
    using Solribex.Maquina.Mensagens.ModuloCapacidade.Aplicativos.Dados;
    using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
    using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo;
    using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
    using Solribex.Presentation.View.UseCase;

    /// <summary>One hardware configuration of an app, started with the terminal's session.</summary>
    public abstract class ModeloApresentacaoConfiguracao : PresentationModel<SessaoDoDispositivo>
    {
        protected ModeloApresentacaoConfiguracao(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext,
            NavigationController navigationController, ModeloAplicacaoControladorFertil fertil, ModeloAplicacaoControladorPulverizacao pulverizacao,
            ModeloAplicacaoControladorVeiculo veiculo, ModeloAplicacaoControlador outro)
            : base(bus, messageDialog, navigationController)
        {
        }

        /// <summary>The app and the configuration number that this screen stands for.</summary>
        protected internal abstract IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo { get; }
    }

    /// <summary>An app that starts the configuration screen whose number the device's settings name.</summary>
    public abstract class ModeloApresentacaoAplicativo<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12> : PresentationModel<Void>
        where T0 : ModeloApresentacaoConfiguracao where T1 : ModeloApresentacaoConfiguracao where T2 : ModeloApresentacaoConfiguracao
        where T3 : ModeloApresentacaoConfiguracao where T4 : ModeloApresentacaoConfiguracao where T5 : ModeloApresentacaoConfiguracao
        where T6 : ModeloApresentacaoConfiguracao where T7 : ModeloApresentacaoConfiguracao where T8 : ModeloApresentacaoConfiguracao
        where T9 : ModeloApresentacaoConfiguracao where T10 : ModeloApresentacaoConfiguracao where T11 : ModeloApresentacaoConfiguracao
        where T12 : ModeloApresentacaoConfiguracao
    {
        /// <summary>Each creates its configuration's presenter and pushes it when its number is the one asked for.</summary>
        private readonly List<Func<uint, Task<bool>>> iniciadores = new List<Func<uint, Task<bool>>>();

        protected ModeloApresentacaoAplicativo(Bus bus, MessageDialog messageDialog, SynchronizationContext synchronizationContext,
            NavigationController navigationController,
            Factory<PresenterBase<T0, SessaoDoDispositivo, Void>> fabrica0, Factory<PresenterBase<T1, SessaoDoDispositivo, Void>> fabrica1,
            Factory<PresenterBase<T2, SessaoDoDispositivo, Void>> fabrica2, Factory<PresenterBase<T3, SessaoDoDispositivo, Void>> fabrica3,
            Factory<PresenterBase<T4, SessaoDoDispositivo, Void>> fabrica4, Factory<PresenterBase<T5, SessaoDoDispositivo, Void>> fabrica5,
            Factory<PresenterBase<T6, SessaoDoDispositivo, Void>> fabrica6, Factory<PresenterBase<T7, SessaoDoDispositivo, Void>> fabrica7,
            Factory<PresenterBase<T8, SessaoDoDispositivo, Void>> fabrica8, Factory<PresenterBase<T9, SessaoDoDispositivo, Void>> fabrica9,
            Factory<PresenterBase<T10, SessaoDoDispositivo, Void>> fabrica10, Factory<PresenterBase<T11, SessaoDoDispositivo, Void>> fabrica11,
            Factory<PresenterBase<T12, SessaoDoDispositivo, Void>> fabrica12,
            params Factory<PresenterBase<ModeloApresentacaoConfiguracao, SessaoDoDispositivo, Void>>[] outrasFabricas)
            : base(bus, messageDialog, navigationController)
        {
            Adicionar(fabrica0); Adicionar(fabrica1); Adicionar(fabrica2); Adicionar(fabrica3); Adicionar(fabrica4);
            Adicionar(fabrica5); Adicionar(fabrica6); Adicionar(fabrica7); Adicionar(fabrica8); Adicionar(fabrica9);
            Adicionar(fabrica10); Adicionar(fabrica11); Adicionar(fabrica12);
            foreach (var fabrica in outrasFabricas) Adicionar(fabrica);
        }

        public abstract IdentidadeAplicativo IdentidadeAplicativo { get; }

        /// <summary>The terminal's session, read from the server when the app starts.</summary>
        protected SessaoDoDispositivo SessaoDoDispositivo { get; private set; }

        protected internal override async Task OnRunStarting(Void input) =>
            SessaoDoDispositivo = await Bus.Send<SessaoDoDispositivo>(new ObterSessaoDoDispositivoAtual());

        /// <summary>Pushes, with the session, the first configuration screen whose number is the one given.</summary>
        protected async Task InicializarConfiguracao(uint valor)
        {
            foreach (var iniciador in iniciadores)
            {
                if (await iniciador(valor)) return;
            }
        }

        protected void VoltarComBackButtonPress() => _ = NavigationController.PopAsync();

        private void Adicionar<T>(Factory<PresenterBase<T, SessaoDoDispositivo, Void>> fabrica) where T : ModeloApresentacaoConfiguracao
        {
            if (fabrica == null) return;
            iniciadores.Add(async valor =>
            {
                var apresentacao = fabrica.Create();
                if (apresentacao.ModeloApresentacao.IdentidadeConfiguracaoAplicativo != new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, valor)) return false;
                await NavigationController.PushAsync(apresentacao, SessaoDoDispositivo);
                return true;
            });
        }
    }
}
