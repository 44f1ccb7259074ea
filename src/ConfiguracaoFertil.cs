#region Using...

using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Framework.Modelo.Consulta;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.Aplicativos;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.Trabalhos;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.Trabalhos.Dados;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.TiposAplicacao;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.TrabalhosPorAplicacao;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Alarmes;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Indicadores;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Sensores;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarme;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarmeResumido;
using Solribex.Maquina.Controladores.ModeloAplicacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Aplicativos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao;
using Solribex.Maquina.Mensagens.ModuloCapacidade.TrabalhosPorAplicacao.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarme.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarmeResumido.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Mathematics.Model.GeoMapping;
using Solribex.Presentation.View;

#endregion

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    /// <summary>
    /// <para>ConfiguracaoFertil</para>
    /// <para>Classe base para aplicativo de fertilizacao para exibir funções de exibição de configuração de GPS, Fertil, Pulverizador e veículo.</para>
    /// </summary>
    public abstract class ConfiguracaoFertil : ModeloApresentacaoConfiguracao
    {
        #region Atributos

        /// <summary>
        /// Token de cancelamento. Default CancellationToken.None.
        /// </summary>
        public CancellationToken CancellationToken { get; } = CancellationToken.None;

        /// <summary>
        /// Shape map do trabalho que será exibido no programa executado.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ShapeMap shapeMap = new ShapeMap(ShapeType.Poligono);

        /// <summary>
        /// ShapeMap com KDTree para geração de determinação de interseção.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ShapeMap shapeMapKdTree = new ShapeMap(ShapeType.Poligono);

        /// <summary>
        /// Coleção do InformaçãoPoligono que será exibido no programa executado.
        /// </summary>
        public ObservableCollection<InformacaoShapePoligono> ColecaoDeInformacaoShapePoligono { get; } = new ObservableCollection<InformacaoShapePoligono>();

        /// <summary>
        /// Coleção do InformaçãoLinha que será exibido no programa executado.
        /// </summary>
        public ObservableCollection<InformacaoShapeLinha> ColecaoDeInformacaoShapeLinha { get; } = new ObservableCollection<InformacaoShapeLinha>();

        /// <summary>
        /// Coleção do InformaçãoPonto que será exibido no programa executado.
        /// </summary>
        public ObservableCollection<InformacaoShapePonto> ColecaoDeInformacaoShapePonto { get; } = new ObservableCollection<InformacaoShapePonto>();

        /// <summary>
        /// Ultimo alarme critico ocorrido.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BibliotecaAlarmeFertil ultimoAlarmeCritico;

        /// <summary>
        /// Último alarme aparecido.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BibliotecaAlarmeFertil ultimoAlarme;

        /// <summary>
        /// Lista temporária dos alarmes de fertilizadora, para encontrar o nome de qualquer alarme.
        /// </summary>
        private ObservableCollection<Alarme> listaAlarmesFertil;

        #endregion

        #region Construtores

        /// <summary>
        /// Cria os comandos do aplicativo; os eventos das coleções de apontamentos de alarme são registrados em OnRunStarting.
        /// </summary>
        /// <param name="bus">Sistema de mensagens da arquitetura.</param>
        /// <param name="messageDialog">Sistema de dialogo entra a interface de usuario.</param>
        /// <param name="synchronizationContext">Contexto de sincronização na função de comando e executar chamadas de API.</param>
        /// <param name="navigationController">Sistema de navegação entra os programas, para vizualização.</param>
        /// <param name="modeloAplicacaoControladorFertil">Modelo de controlador para o app fertilzadora. Envia comandos para o controlador contendo os softwares e malha.</param>
        /// <param name="modeloAplicacaoControladorPulverizacao">Modelo de controlador para o app pulverização. Envia comandos para o controlador contendo os softwares e malha.</param>
        /// <param name="modeloAplicacaoControladorVeiculo">Modelo de controlador para o veículo.</param>
        protected ConfiguracaoFertil(

            Bus bus,
            MessageDialog messageDialog,
            SynchronizationContext synchronizationContext,
            NavigationController navigationController,
            ModeloAplicacaoControladorFertil modeloAplicacaoControladorFertil,
            ModeloAplicacaoControladorPulverizacao modeloAplicacaoControladorPulverizacao,
            ModeloAplicacaoControladorVeiculo modeloAplicacaoControladorVeiculo

        )
        : base(bus, messageDialog, synchronizationContext, navigationController, modeloAplicacaoControladorFertil, modeloAplicacaoControladorPulverizacao, modeloAplicacaoControladorVeiculo, null)
        {
            // The base constructor gets the same controllers; they are also kept here in read-only
            // properties of this class.
            ModeloAplicacaoControladorFertil = modeloAplicacaoControladorFertil;
            ModeloAplicacaoControladorPulverizacao = modeloAplicacaoControladorPulverizacao;
            ModeloAplicacaoControladorVeiculo = modeloAplicacaoControladorVeiculo;

            // Each command wraps an overridable task; the GPS, table, RPM, volume and weight ones
            // do nothing unless a subclass overrides them.
            ExibirConfiguracaoFertil = new SynchronizedCommand(() => TarefaExibirConfiguracaoFertil());
            ExibirConfiguracaoPulverizacao = new SynchronizedCommand(() => TarefaExibirConfiguracaoPulverizacao());
            ExibirConfiguracaoVeiculo = new SynchronizedCommand(() => TarefaExibirConfiguracaoVeiculo());
            ExibirConfiguracaoGps = new SynchronizedCommand(() => TarefaExibirConfiguracaoGps());
            ComandoGerarTabela = new SynchronizedCommand(() => TaskObterDoseMinimaMaxima());
            ComandoRpm = new SynchronizedCommand(() => TaskRpmMaximo());
            ComandoVolume = new SynchronizedCommand(() => TaskVolume());
            ComandoPeso = new SynchronizedCommand(() => TaskPeso());
            // These start as non-null instances because the alarm handlers call Alterar on them
            // without a null check.
            UltimoAlarmeCritico = new BibliotecaAlarmeFertil();
            UltimoAlarme = new BibliotecaAlarmeFertil();
            ListaAlarmesCriticos = new ObservableCollection<BibliotecaAlarmeFertil>();
            ListaTodosAlarmes = new ObservableCollection<BibliotecaAlarmeFertil>();
            ListaAlarmes = new ObservableCollection<BibliotecaAlarmeFertil>();
            listaAlarmesFertil = new ObservableCollection<Alarme>();
            ExibirCarregarShape = new SynchronizedCommand(() => TaskCarregarShape());
        }

        #endregion

        #region Comandos

        /// <summary>
        /// Exibir interface Configuração Fertil do programa de configuração do aplicativo.
        /// </summary>
        public ICommand ExibirConfiguracaoFertil { get; }

        /// <summary>
        /// Exibir interface Configuração Pulverização do programa de configuração do aplicativo.
        /// </summary>
        public ICommand ExibirConfiguracaoPulverizacao { get; }

        /// <summary>
        /// Exibir interface Configuração Veículo do programa de configuração do aplicativo.
        /// </summary>
        public ICommand ExibirConfiguracaoVeiculo { get; }

        /// <summary>
        /// Exibir interface Configuração GPS do programa de configuração do aplicativo.
        /// </summary>
        public ICommand ExibirConfiguracaoGps { get; }

        /// <summary>
        /// Carregar a shape no trabalho atual.
        /// </summary>
        public ICommand ExibirCarregarShape { get; }

        /// <summary>
        /// Comando para exibir interface Gerar Tabela do programa de configuração do aplicativo.
        /// </summary>
        public ICommand ComandoGerarTabela { get; }

        /// <summary>
        /// Gerenciador das rotações máxima da tabela Rpm.
        /// </summary>
        public ICommand ComandoRpm { get; }

        /// <summary>
        /// Gerenciador de Volume da tabela do sensor Rpm.
        /// </summary>
        public ICommand ComandoVolume { get; }

        /// <summary>
        /// Gerenciador de peso máximo da tabela do sensor Rpm.
        /// </summary>
        public ICommand ComandoPeso { get; }

        #endregion

        #region Propriedades

        /// <summary>
        /// Controlador que será usado, no caso fertilizadora.
        /// </summary>
        public ModeloAplicacaoControladorFertil ModeloAplicacaoControladorFertil { get; }

        /// <summary>
        /// Shape map da aplicação que será executada.
        /// </summary>
        public ShapeMap ShapeMap
        {
            get => shapeMap;
            set
            {
                // Setting the same map again raises no change notification.
                if (Equals(shapeMap, value)) return;
                shapeMap = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Este shape map contem os mesmos dados do ShapeMap, mas agora possui a estrutura KDTree e é utilizado para geração de determinação.
        /// </summary>
        public ShapeMap ShapeMapKdTree
        {
            get => shapeMapKdTree;
            set
            {
                // Assigning the same instance raises no notification, so bindings do not refresh
                // when the map is only changed in place.
                if (Equals(shapeMapKdTree, value)) return;
                shapeMapKdTree = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Validar informação do último alarme aparecido da lista ultimoAlarmeCritico.
        /// </summary>
        public BibliotecaAlarmeFertil UltimoAlarmeCritico
        {
            get => ultimoAlarmeCritico;
            set
            {
                // Bindings are only told about a new instance; changes made through Alterar on the
                // current one raise no notification from this setter.
                if (Equals(ultimoAlarmeCritico, value)) return;
                ultimoAlarmeCritico = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Validar informação do último alarme aparecido da lista ultimoAlarme.
        /// </summary>
        public BibliotecaAlarmeFertil UltimoAlarme
        {
            get => ultimoAlarme;
            set
            {
                // As with UltimoAlarmeCritico, only replacing the instance notifies bindings.
                if (Equals(ultimoAlarme, value)) return;
                ultimoAlarme = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Lista com os ultimos alarmes que aparecem.
        /// </summary>
        public ObservableCollection<BibliotecaAlarmeFertil> ListaTodosAlarmes { get; }

        /// <summary>
        /// Lista com os ultimos alarmes criticos que aparecem.
        /// </summary>
        public ObservableCollection<BibliotecaAlarmeFertil> ListaAlarmesCriticos { get; }

        /// <summary>
        /// Lista dos alarmes ocorridos no Fertil.
        /// </summary>
        public ObservableCollection<BibliotecaAlarmeFertil> ListaAlarmes { get; }

        /// <summary>
        /// Controlador que será usado, no caso Pulverização.
        /// </summary>
        public ModeloAplicacaoControladorPulverizacao ModeloAplicacaoControladorPulverizacao { get; }

        /// <summary>
        /// Controlador que será usado, no caso Veículo.
        /// </summary>
        public ModeloAplicacaoControladorVeiculo ModeloAplicacaoControladorVeiculo { get; }

        /// <summary>
        /// Identidade do aplicativo usado para injeção de dependência das funções.
        /// </summary>
        protected IdentidadeAplicativo IdentidadeAplicativo => FabricaIdentidadeAplicativo.Fertilizacao;

        #endregion

        #region Funções

        /// <summary>
        /// Chama função para obter todos alarmes do controlador, após obtenção salva em um ObservableCollection para ser usado.
        /// </summary>
        public async Task TaskObterAlarmes()
        {
            // Asks the server for page 0 with int.MaxValue items, so all fertilizer alarms come
            // back in one page.
            ObterTodosAlarmesTipoAplicacao comandoObterTodosAlarmes = new ObterTodosAlarmesTipoAplicacao(IdentidadeDispositivo.Servidor, FabricaIdentidadeTipoAplicacao.Fertil, 0, int.MaxValue);
            Result<PaginaResultado<Alarme>, AvisosAlarme> retornoObterTodosAlarmes =
                await Bus.Send<Result<PaginaResultado<Alarme>, AvisosAlarme>>(comandoObterTodosAlarmes);

            // On failure the previous name list is kept, which starts out empty.
            if (retornoObterTodosAlarmes.TryGetValue(out PaginaResultado<Alarme> alarmes, out AvisosAlarme _))
            {
                // The list is replaced, not updated, so lookups made during the call see either
                // the old or the new list.
                listaAlarmesFertil = new ObservableCollection<Alarme>(alarmes.Itens.ToArray());
            }
        }

        /// <summary>
        /// Valida o nome do alarme.
        /// </summary>
        /// <param name="alarme">Identidade do alarme.</param>
        /// <returns>Nome do alarme ativo.</returns>
        public string TaskValidarNome(IdentidadeAlarme alarme)
        {
            // Linear search by identity; the first match wins if identities repeat.
            for (int i = 0; i < listaAlarmesFertil.Count; i++)
            {
                if (alarme == listaAlarmesFertil[i].Identidade)
                {
                    return listaAlarmesFertil[i].Nome;
                }
            }

            // Null means unknown, and the alarm handlers drop the alarm in that case.
            return null;
        }

        /// <summary>
        /// Carrega shape do trabalho atual.
        /// </summary>
        /// <returns>Task.</returns>
        public async Task<InformacaoShapePoligono> CarregarShapeAoInicializar()
        {
            // Reads the work pointed to by the controller's current session; without a controller
            // there is no session, so no polygon is read back.
            if (ModeloAplicacaoControladorFertil.Controlador == null) return null;
            Result<TrabalhoPorAplicacao<MetasSensorFertil, MetasAlarmeFertil, MetasIndicadorFertil>, AvisosTrabalhoPorAplicacao> obter =
                await RepositorioTrabalhoPorAplicacao
                .Obter<MetasSensorFertil, MetasAlarmeFertil, MetasIndicadorFertil>(
                    Bus, ModeloAplicacaoControladorFertil.Identidade.IdentidadeDispositivo,
                    ModeloAplicacaoControladorFertil.Controlador.ConfiguracaoControlador.SessaoDeTrabalho.IdentidadeTrabalhoPorAplicacaoApontado, CancellationToken);

            if (obter.TryGetValue(out TrabalhoPorAplicacao<MetasSensorFertil, MetasAlarmeFertil, MetasIndicadorFertil> trabalhoPorAplicacao, out AvisosTrabalhoPorAplicacao _))
            {
                // Only a planning code of 6 is read back as a polygon shape; any other code, or a
                // failed lookup, ends with a null result.
                if (trabalhoPorAplicacao.InformacaoPlanejamento.Code == 6)
                {
                    ObterInformacaoTrabalho<InformacaoShapePoligono> consultaTrabalho = new ObterInformacaoTrabalho<InformacaoShapePoligono>(ModeloAplicacaoControladorFertil.Identidade.IdentidadeDispositivo, trabalhoPorAplicacao.InformacaoPlanejamento);
                    // NoSync lets the continuation run off the captured context, since this method
                    // only returns data and touches no bound property.
                    Result<InformacaoShapePoligono, AvisosTrabalho> resultadoTrabalho = await Bus.Send<Result<InformacaoShapePoligono, AvisosTrabalho>>(consultaTrabalho, CancellationToken).NoSync();
                    if (resultadoTrabalho.TryGetValue(out InformacaoShapePoligono informacaoTrabalhoObtida, out AvisosTrabalho _))
                    {
                        return informacaoTrabalhoObtida;
                    }
                    resultadoTrabalho = default;
                    informacaoTrabalhoObtida = null;
                }
            }
            return default;
        }

        /// <summary>
        /// Carrega e exibe a interface do usuario de Exibir Configuração do Fertil do aplicativo.
        /// </summary>
        /// <returns>Task.</returns>
        protected abstract Task TarefaExibirConfiguracaoFertil();

        /// <summary>
        /// Carrega e exibe a interface do usuario de Exibir Configuração da Pulverização do aplicativo.
        /// </summary>
        /// <returns>Task.</returns>
        protected abstract Task TarefaExibirConfiguracaoPulverizacao();

        /// <summary>
        /// Carrega e exibe a interface do usuario de Exibir Configuração do Veículo do aplicativo.
        /// </summary>
        /// <returns>Task.</returns>
        protected abstract Task TarefaExibirConfiguracaoVeiculo();

        /// <summary>
        /// Carrega e exibe a interface do usuario de Exibir Configuração do GPS do aplicativo.
        /// </summary>
        /// <returns>Task.</returns>
        protected virtual Task TarefaExibirConfiguracaoGps() => Task.CompletedTask;

        /// <summary>
        /// Carrega e exibe a interface do usuario de Obter Dose Mínima e Máxima.
        /// </summary>
        /// <returns>Task.</returns>
        protected virtual Task TaskObterDoseMinimaMaxima() => Task.CompletedTask;

        /// <summary>
        /// Carrega e exibe a interface do usuario de Obter Rotação Máxima.
        /// </summary>
        /// <returns>Task.</returns>
        protected virtual Task TaskRpmMaximo() => Task.CompletedTask;

        /// <summary>
        /// Carrega e exibe a interface do usuario de Obter Volume.
        /// </summary>
        /// <returns>Task.</returns>
        protected virtual Task TaskVolume() => Task.CompletedTask;

        /// <summary>
        /// Carrega e exibe a interface do usuario de Obter Peso.
        /// </summary>
        /// <returns>Task.</returns>
        protected virtual Task TaskPeso() => Task.CompletedTask;

        /// <summary>
        /// Chama a função CarregandoShape().
        /// </summary>
        /// <returns>Task.</returns>
        protected virtual Task TaskCarregarShape() => Task.Run(() => CarregandoShape());

        /// <summary>
        /// Roda ao encerrar a aplicação, funçã para evitar vazamento de memoria.
        /// </summary>
        /// <returns>Task.</returns>
        protected override Task OnRunFinishing()
        {
            // Detaches the handlers added in OnRunStarting so the device monitor no longer holds
            // this instance after the run ends.
            MonitorDispositivos.ColecaoDeColecaoApontamentoAlarme.CollectionChanged -= ColecaoDeColecaoApontamentoAlarme_CollectionChanged;
            MonitorDispositivos.ColecaoDeColecaoApontamentoAlarmeResumido.CollectionChanged -= ColecaoDeColecaoApontamentoAlarme_CollectionChanged;
            return base.OnRunFinishing();
        }

        /// <summary>
        /// Roda ao Iniciar a aplicação.
        /// </summary>
        /// <param name="input"></param>
        /// <returns>Task.</returns>
        protected override async Task OnRunStarting(SessaoDoDispositivo input)
        {
            // The base start runs first so the session is in place before alarm names are loaded.
            await base.OnRunStarting(input).WithSync();
            // Alarm names must be loaded before alarm events can be named; events arriving earlier
            // are dropped.
            await TaskObterAlarmes().WithSync();
            // Both outer collections share one handler, which uses the sender type to choose which
            // inner lists to watch. It runs once here for the devices already connected.
            MonitorDispositivos.ColecaoDeColecaoApontamentoAlarme.CollectionChanged += ColecaoDeColecaoApontamentoAlarme_CollectionChanged;
            MonitorDispositivos.ColecaoDeColecaoApontamentoAlarmeResumido.CollectionChanged += ColecaoDeColecaoApontamentoAlarme_CollectionChanged;
            ColecaoDeColecaoApontamentoAlarme_CollectionChanged(MonitorDispositivos.ColecaoDeColecaoApontamentoAlarme, null);
            ColecaoDeColecaoApontamentoAlarme_CollectionChanged(MonitorDispositivos.ColecaoDeColecaoApontamentoAlarmeResumido, null);
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Evento disparado quando as coleções de apontamentos de alarme mudam:
        /// registra os eventos das listas de alarmes de cada coleção.
        /// </summary>
        private void ColecaoDeColecaoApontamentoAlarme_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The sender type tells which outer collection changed; both outer collections share
            // this handler.
            if (sender is ObservableCollection<ColecaoApontamentoAlarmeResumido>)
            {
                // Every inner collection is unsubscribed before it is subscribed again, so a
                // handler is attached at most once per collection however often the outer
                // collection changes.
                for (int i = 0; i < MonitorDispositivos.ColecaoDeColecaoApontamentoAlarmeResumido.Count; i++)
                {
                    MonitorDispositivos.ColecaoDeColecaoApontamentoAlarmeResumido[i].Alarmes.CollectionChanged -= ListaAlarmesResumido_CollectionChanged;
                    MonitorDispositivos.ColecaoDeColecaoApontamentoAlarmeResumido[i].Alarmes.CollectionChanged += ListaAlarmesResumido_CollectionChanged;
                }
            }
            else if (sender is ObservableCollection<ColecaoApontamentoAlarme>)
            {
                for (int i = 0; i < MonitorDispositivos.ColecaoDeColecaoApontamentoAlarme.Count; i++)
                {
                    MonitorDispositivos.ColecaoDeColecaoApontamentoAlarme[i].Alarmes.CollectionChanged -= ListaAlarmes_CollectionChanged;
                    MonitorDispositivos.ColecaoDeColecaoApontamentoAlarme[i].Alarmes.CollectionChanged += ListaAlarmes_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Evento disparado quando são adicionados apontamentos de alarme.
        /// Considera apenas os alarmes de fertilizadora.
        /// </summary>
        private void ListaAlarmes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removals and resets carry no new items and are ignored here.
            if (e.NewItems == null) return;
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null)
                {
                    foreach (object item in e.NewItems)
                    {
                        if (item is ApontamentoAlarme valorAtualizado)
                        {
                            // Hitting an alarm of another application type returns from the
                            // handler, so later items in the same batch are not looked at.
                            if (valorAtualizado.Identidade.IdentidadeAlarme.IdentidadeTipoAplicacao != FabricaIdentidadeTipoAplicacao.Fertil) return;
                            string nomealarme = TaskValidarNome(valorAtualizado.Identidade.IdentidadeAlarme);
                            // Alarms not found in the list loaded by TaskObterAlarmes also end the
                            // handler; before that list loads every lookup returns null.
                            if (nomealarme == null) return;
                            // Alterar changes the single UltimoAlarmeCritico instance in place; each
                            // alarm gets its own entry in the lists.
                            UltimoAlarmeCritico.Alterar(nomealarme, valorAtualizado.Identidade.IdentidadeAlarme, valorAtualizado.Identidade.DataHora, valorAtualizado.Geometria, valorAtualizado.Valor);
                            var alarme = new BibliotecaAlarmeFertil(nomealarme, valorAtualizado.Identidade.IdentidadeAlarme, valorAtualizado.Identidade.DataHora, valorAtualizado.Geometria, valorAtualizado.Valor);
                            // The same entry goes into both the critical list and the list of all
                            // alarms.
                            ListaAlarmesCriticos.Add(alarme);
                            ListaTodosAlarmes.Add(alarme);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Evento disparado quando são adicionados apontamentos de alarme resumidos.
        /// Considera apenas os alarmes de fertilizadora.
        /// </summary>
        private void ListaAlarmesResumido_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null) return;
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null)
                {
                    foreach (object item in e.NewItems)
                    {
                        if (item is ApontamentoAlarmeResumido valorAtualizado)
                        {
                            // Same rule as the full handler: a non-fertilizer alarm or an unknown
                            // name returns and skips the rest of the batch.
                            if (valorAtualizado.Identidade.IdentidadeAlarme.IdentidadeTipoAplicacao != FabricaIdentidadeTipoAplicacao.Fertil) return;
                            var nomealarme = TaskValidarNome(valorAtualizado.Identidade.IdentidadeAlarme);
                            if (nomealarme == null) return;
                            // UltimoAlarme is changed in place; ListaAlarmes and ListaTodosAlarmes
                            // receive a new entry for each alarm.
                            UltimoAlarme.Alterar(nomealarme, valorAtualizado.Identidade.IdentidadeAlarme, valorAtualizado.Identidade.DataHora, valorAtualizado.Geometria, valorAtualizado.Valor);
                            var alarme = new BibliotecaAlarmeFertil(nomealarme, valorAtualizado.Identidade.IdentidadeAlarme, valorAtualizado.Identidade.DataHora, valorAtualizado.Geometria, valorAtualizado.Valor);
                            ListaAlarmes.Add(alarme);
                            ListaTodosAlarmes.Add(alarme);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Carregar e gerar a shape.
        /// </summary>
        /// <returns>Task.</returns>
        private async Task CarregandoShape()
        {
            // Without a controller there is no device identity or work session to save into, so
            // nothing is sent.
            if (ModeloAplicacaoControladorFertil.Controlador == null) return;
            if (ShapeMap == null) return;

            InformacaoShapePoligono listOfPolygons = ShapeMap.ToInformacaoShapePoligono();

            ObterInformacaoSerializada<InformacaoShapePoligono> consulta = new ObterInformacaoSerializada<InformacaoShapePoligono>(ModeloAplicacaoControladorFertil.Controlador.Identidade.IdentidadeDispositivo, listOfPolygons);
            // The polygon is serialized by a bus query before the work record is read, so a failed
            // serialization leaves the stored work untouched and shows no dialog.
            Result<InformacaoSerializada, AvisosTrabalho> resultado = await Bus.Send<Result<InformacaoSerializada, AvisosTrabalho>>(consulta, CancellationToken).WithSync();
            if (resultado.TryGetValue(out InformacaoSerializada informacaoSerializada, out AvisosTrabalho _))
            {
                // ObterOuInicializar is used here, not Obter as in CarregarShapeAoInicializar, so
                // saving a shape also works when the pointed work record does not yet exist.
                Result<TrabalhoPorAplicacao<MetasSensorFertil, MetasAlarmeFertil, MetasIndicadorFertil>, AvisosTrabalhoPorAplicacao> consultaTrabalhoPorAplicacao =
                    await RepositorioTrabalhoPorAplicacao
                    .ObterOuInicializar<MetasSensorFertil, MetasAlarmeFertil, MetasIndicadorFertil>(Bus, ModeloAplicacaoControladorFertil.Controlador.Identidade.IdentidadeDispositivo,
                    ModeloAplicacaoControladorFertil.Controlador.ConfiguracaoControlador.SessaoDeTrabalho.IdentidadeTrabalhoPorAplicacaoApontado, CancellationToken).WithSync();
                if (consultaTrabalhoPorAplicacao.TryGetValue(out TrabalhoPorAplicacao<MetasSensorFertil, MetasAlarmeFertil, MetasIndicadorFertil> trabalhoPorAplicacao, out AvisosTrabalhoPorAplicacao avisosTrabalhoPorAplicacao))
                {
                    // The work record is rebuilt rather than edited: identity and execution info
                    // are cloned, the serialized polygon replaces the planning info, and dates,
                    // goals and summaries are passed through unchanged.
                    trabalhoPorAplicacao = new TrabalhoPorAplicacao<MetasSensorFertil, MetasAlarmeFertil, MetasIndicadorFertil>(trabalhoPorAplicacao.Identidade.Clone(), informacaoSerializada, trabalhoPorAplicacao.InformacaoExecucao.Clone(),
                        trabalhoPorAplicacao.DataInicio, trabalhoPorAplicacao.DataFim, trabalhoPorAplicacao.MetaSensor, trabalhoPorAplicacao.MetaAlarme, trabalhoPorAplicacao.MetaIndicador,
                        trabalhoPorAplicacao.ResumoSensor, trabalhoPorAplicacao.ResumoAlarme, trabalhoPorAplicacao.ResumoIndicador);

                    // The rebuilt record is sent back as a change to the device that owns the
                    // work, taken from the record's own identity rather than from the controller.
                    await Bus.Send(
                        new AlterarTrabalhoPorAplicacao(trabalhoPorAplicacao.Identidade.IdentidadeTrabalho.IdentidadeDispositivo, trabalhoPorAplicacao.CriarTrabalhoPorAplicacao()), CancellationToken).WithSync();
                }
                else
                {
                    // Only the work-record lookup failure is reported to the user; a serialization
                    // failure above ends the method silently.
                    await MessageDialog.ShowAsync(avisosTrabalhoPorAplicacao.ToString(), "ERRO", EventLevel.Error).WithSync();
                }
            }
        }

        #endregion
    }
}
