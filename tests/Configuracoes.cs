using System;
using System.Linq;
using System.Threading.Tasks;
using Solribex.Presentation.View;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil.Tests
{
    internal static class Configuracoes
    {
        /// <summary>Every configuration class of the module.</summary>
        public static readonly Type[] Todas = typeof(ConfiguracaoFertil).Assembly.GetTypes()
            .Where(tipo => tipo.IsSubclassOf(typeof(ConfiguracaoFertil)) && !tipo.IsAbstract).ToArray();

        /// <summary>Runs a command of a configuration screen, as the terminal does, and waits for it.</summary>
        public static Task Executar(object configuracao, string comando) =>
            ((SynchronizedCommand)typeof(ConfiguracaoFertil).GetProperty(comando).GetValue(configuracao)).ExecuteAsync();
    }
}
