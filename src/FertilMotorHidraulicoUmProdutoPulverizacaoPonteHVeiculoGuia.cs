/*
 * Connects ModeloAplicacaoControladorFertilMotorHidraulico,
 * ModeloAplicacaoControladorPulverizacaoPonteH and ModeloAplicacaoControladorVeiculoGuia to their
 * configuration screens under ConfiguracaoFertil. The base receives the services and controllers,
 * while this class holds one presenter factory for each of the three screens. The first time each
 * TarefaExibir override runs, it creates its presenter and stores it. From then on it pushes that
 * stored presenter with the matching controller's Identidade through NavigationController.
 * Disposal cleans up the base and then every presenter that was created. The reported
 * configuration identity combines IdentidadeAplicativo with 22.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Mensagens.ModuloCapacidade.ConfiguracaoAplicativos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    /// <summary>
    /// All behaviour added to ConfiguracaoFertil lives in the protected overrides: lazy screen
    /// creation, navigation, disposal and the identity number.
    /// </summary>
    public class FertilMotorHidraulicoUmProdutoPulverizacaoPonteHVeiculoGuia :
        ConfiguracaoFertil
    {
        /// <summary>
        /// Each factory is used at most once per screen, on its first display.
        /// </summary>
        readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil;
        readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao;
        readonly Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo;
        /// <summary>
        /// The presenter fields are null until first use and are owned by this object, which
        /// disposes them in Dispose.
        /// </summary>
        PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoFertil;
        PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoPulverizacao;
        PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void> apresentacaoConfiguracaoVeiculo;

        /// <summary>
        /// The controllers are passed to the base and also stored in typed properties that the push
        /// methods read. No presenter is built here, so construction does not depend on the
        /// factories producing anything.
        /// </summary>
        public FertilMotorHidraulicoUmProdutoPulverizacaoPonteHVeiculoGuia(
            Bus bus,
            MessageDialog messageDialog,
            SynchronizationContext synchronizationContext,
            NavigationController navigationController,
            ModeloAplicacaoControladorFertilMotorHidraulico fertil,
            ModeloAplicacaoControladorPulverizacaoPonteH pulverizacao,
            ModeloAplicacaoControladorVeiculoGuia veiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo) :
                base(
                    bus,
                    messageDialog,
                    synchronizationContext,
                    navigationController,
                    fertil,
                    pulverizacao,
                    veiculo)
        {
            ModeloAplicacaoControladorFertilMotorHidraulico = fertil;
            // Each property name here matches the type of the controller it stores.
            ModeloAplicacaoControladorPulverizacaoPonteH = pulverizacao;
            ModeloAplicacaoControladorVeiculoGuia = veiculo;
            this.fabricaConfiguracaoFertil = fabricaConfiguracaoFertil;
            this.fabricaConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao;
            this.fabricaConfiguracaoVeiculo = fabricaConfiguracaoVeiculo;
        }

        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }

        public ModeloAplicacaoControladorPulverizacaoPonteH ModeloAplicacaoControladorPulverizacaoPonteH { get; }

        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

        /// <summary>
        /// Each read returns a fresh identity made of IdentidadeAplicativo and 22, where the
        /// sibling classes use 25 and 10. Callers comparing identities depend on how
        /// IdentidadeConfiguracaoAplicativo compares, not on reference identity.
        /// </summary>
        protected override IdentidadeConfiguracaoAplicativo IdentidadeConfiguracaoAplicativo => new IdentidadeConfiguracaoAplicativo(
            IdentidadeAplicativo,
            (ushort)22);

        protected override void Dispose(bool disposing)
        {
            // The base is released first. The stored presenters follow whatever the value of
            // disposing. A presenter never created is null after the cast and is skipped by ?.
            base.Dispose(disposing);
            ((IDisposable)apresentacaoConfiguracaoFertil)?.Dispose();
            ((IDisposable)apresentacaoConfiguracaoPulverizacao)?.Dispose();
            ((IDisposable)apresentacaoConfiguracaoVeiculo)?.Dispose();
        }

        protected override async Task TarefaExibirConfiguracaoFertil()
        {
            // Presenters are created lazily. A second request for the same screen reuses the
            // presenter built on the first.
            if (apresentacaoConfiguracaoFertil == default)
                apresentacaoConfiguracaoFertil = fabricaConfiguracaoFertil.Create();

            // The fertil controller's Identidade is the navigation parameter handed over with the
            // presenter. The method awaits the push wrapped by WithSync before completing.
            await NavigationController.PushAsync(apresentacaoConfiguracaoFertil, ModeloAplicacaoControladorFertilMotorHidraulico.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoPulverizacao()
        {
            if (apresentacaoConfiguracaoPulverizacao == default)
                apresentacaoConfiguracaoPulverizacao = fabricaConfiguracaoPulverizacao.Create();

            // The navigation parameter is the PonteH spraying controller's Identidade.
            await NavigationController.PushAsync(apresentacaoConfiguracaoPulverizacao, ModeloAplicacaoControladorPulverizacaoPonteH.Identidade).WithSync();
        }

        protected override async Task TarefaExibirConfiguracaoVeiculo()
        {
            if (apresentacaoConfiguracaoVeiculo == default)
                apresentacaoConfiguracaoVeiculo = fabricaConfiguracaoVeiculo.Create();

            // The navigation parameter is the Guia vehicle controller's Identidade.
            await NavigationController.PushAsync(apresentacaoConfiguracaoVeiculo, ModeloAplicacaoControladorVeiculoGuia.Identidade).WithSync();
        }
    }
}
