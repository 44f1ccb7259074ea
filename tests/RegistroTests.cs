using System;
using System.IO;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Solribex.Terminal.Exemplo;
using Xunit;

// The device monitor is static: no two tests may touch it at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil.Tests
{
    public class RegistroTests
    {
        [Fact]
        public void EachOfTheThirtyConfigurationsResolvesToOneInstance()
        {
            using var terminal = new TerminalFertil("20", TextWriter.Null);
            var configuracoes = typeof(ConfiguracaoFertil).Assembly.GetTypes()
                .Where(tipo => tipo.IsSubclassOf(typeof(ConfiguracaoFertil)) && !tipo.IsAbstract).ToArray();

            Assert.Equal(30, configuracoes.Length);
            foreach (var tipo in configuracoes)
                Assert.Same(terminal.Container.GetRequiredService(tipo), terminal.Container.GetRequiredService(tipo));
        }
    }
}
