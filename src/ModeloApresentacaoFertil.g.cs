using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Solribex;
using Solribex.Maquina.Controladores.ModeloAplicacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    #region FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoGuia

    public class FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoGuia : ConfiguracaoFertil
    {
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;

        private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>
            apresentacaoConfiguracaoFertil;

        private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>
            apresentacaoConfiguracaoPulverizacao;

        private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>
            apresentacaoConfiguracaoVeiculo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double rotacaoBussola;

        public FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoGuia(
            Bus bus, 
            MessageDialog messageDialog, 
            SynchronizationContext synchronizationContext, 
            NavigationController navigationController, 
            ModeloAplicacaoControladorFertilMotorHidraulico fertil, 
            ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao, 
            ModeloAplicacaoControladorVeiculoGuia veiculo, 
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, 
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, 
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo) 
            : base(
                bus, 
                messageDialog, 
                synchronizationContext, 
                navigationController, 
                fertil, 
                pulverizacao, 
                veiculo)
        {
            ModeloAplicacaoControladorFertilMotorHidraulico = fertil;
            ModeloAplicacaoControladorPulverizacaoNenhum = pulverizacao;
            ModeloAplicacaoControladorVeiculoGuia = veiculo;
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        public double RotacaoBussola { get => rotacaoBussola;
            set
            {
                if (rotacaoBussola == value)
                    return;
                rotacaoBussola = value;
                OnPropertyChanged();
            }
        }

        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }

        public ModeloAplicacaoControladorPulverizacaoNenhum ModeloAplicacaoControladorPulverizacaoNenhum { get; }

        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 16);

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ((IDisposable)apresentacaoConfiguracaoFertil)?.Dispose();
            ((IDisposable)apresentacaoConfiguracaoPulverizacao)?.Dispose();
            ((IDisposable)apresentacaoConfiguracaoVeiculo)?.Dispose();
        }

        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            apresentacaoConfiguracaoFertil ??= fabricaConfiguracaoFertil.Create();
            await NavigationController.PushAsync(apresentacaoConfiguracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulico.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            apresentacaoConfiguracaoPulverizacao ??= fabricaConfiguracaoPulverizacao.Create();
            await NavigationController.PushAsync(apresentacaoConfiguracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoNenhum.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            apresentacaoConfiguracaoVeiculo ??= fabricaConfiguracaoVeiculo.Create();
            await NavigationController.PushAsync(apresentacaoConfiguracaoVeiculo, ModeloAplicacaoControladorVeiculoGuia.Identidade).WithSync();
        }
    }

    #endregion

    #region FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoNenhum

    public class FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoNenhum : ConfiguracaoFertil
    {
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;

        private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>
            apresentacaoConfiguracaoFertil;

        private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>
            apresentacaoConfiguracaoPulverizacao;

        private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>
            apresentacaoConfiguracaoVeiculo;

        public FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoNenhum(
            Bus bus, 
            MessageDialog messageDialog, 
            SynchronizationContext synchronizationContext, 
            NavigationController navigationController, 
            ModeloAplicacaoControladorFertilMotorHidraulico fertil, 
            ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao, 
            ModeloAplicacaoControladorVeiculoNenhum veiculo, 
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, 
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, 
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo) 
            : base(
                bus, 
                messageDialog, 
                synchronizationContext, 
                navigationController, 
                fertil, 
                pulverizacao, 
                veiculo)
        {
            ModeloAplicacaoControladorFertilMotorHidraulico = fertil;
            ModeloAplicacaoControladorPulverizacaoNenhum = pulverizacao;
            ModeloAplicacaoControladorVeiculoNenhum = veiculo;
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }

        public ModeloAplicacaoControladorPulverizacaoNenhum ModeloAplicacaoControladorPulverizacaoNenhum { get; }

        public ModeloAplicacaoControladorVeiculoNenhum ModeloAplicacaoControladorVeiculoNenhum { get; }

        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 17);

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ((IDisposable)apresentacaoConfiguracaoFertil)?.Dispose();
            ((IDisposable)apresentacaoConfiguracaoPulverizacao)?.Dispose();
            ((IDisposable)apresentacaoConfiguracaoVeiculo)?.Dispose();
        }

        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            apresentacaoConfiguracaoFertil ??= fabricaConfiguracaoFertil.Create();
            apresentacaoConfiguracaoFertil.ModeloApresentacao.InicializarParametros();
            await NavigationController.PushAsync(apresentacaoConfiguracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulico.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            apresentacaoConfiguracaoPulverizacao ??= fabricaConfiguracaoPulverizacao.Create();
            await NavigationController.PushAsync(apresentacaoConfiguracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoNenhum.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            apresentacaoConfiguracaoVeiculo ??= fabricaConfiguracaoVeiculo.Create();
            await NavigationController.PushAsync(apresentacaoConfiguracaoVeiculo, ModeloAplicacaoControladorVeiculoNenhum.Identidade).WithSync();
        }
    }

    #endregion

    #region FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoGuia

    public class FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoGuia : ConfiguracaoFertil
    {
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
        private readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;
        private PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>           configuracaoFertil;
        private PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos>, IdentidadeDispositivoControlando, Void> configuracaoPulverizacao;
        private PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>                         configuracaoVeiculo;

        public FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoGuia(
            Bus bus, 
            MessageDialog messageDialog, 
            SynchronizationContext synchronizationContext, 
            NavigationController navigationController, 
            ModeloAplicacaoControladorFertilMotorHidraulico fertil, 
            ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos pulverizacao, 
            ModeloAplicacaoControladorVeiculoGuia veiculo, 
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil, 
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao, 
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo) 
            : base(
                bus, 
                messageDialog, 
                synchronizationContext, 
                navigationController, 
                fertil, 
                pulverizacao, 
                veiculo)
        {
            ModeloAplicacaoControladorFertilMotorHidraulico = fertil;
            ModeloAplicacaoControladorPulverizacaoPonteH = pulverizacao;
            ModeloAplicacaoControladorVeiculoGuia = veiculo;
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }

        public ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos ModeloAplicacaoControladorPulverizacaoPonteH { get; }

        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(IdentidadeAplicativo, 27);

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ((IDisposable)configuracaoFertil)?.Dispose();
            ((IDisposable)configuracaoPulverizacao)?.Dispose();
            ((IDisposable)configuracaoVeiculo)?.Dispose();
        }

        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            configuracaoFertil ??= fabricaConfiguracaoFertil.Create();
            await NavigationController.PushAsync(configuracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulico.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            configuracaoPulverizacao ??= fabricaConfiguracaoPulverizacao.Create();
            await NavigationController.PushAsync(configuracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoPonteH.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            configuracaoVeiculo ??= fabricaConfiguracaoVeiculo.Create();
            await NavigationController.PushAsync(configuracaoVeiculo, ModeloAplicacaoControladorVeiculoGuia.Identidade).WithSync();
        }
    }

    #endregion
}
