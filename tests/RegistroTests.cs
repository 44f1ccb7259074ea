/*
 * Checks that the container resolves each concrete ConfiguracaoFertil subclass to one shared
 * instance per type.
 */
using System.IO;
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
            // Fixes the count of the reflection list at thirty, so adding or removing a
            // configuration class fails here.
            Assert.Equal(30, Configuracoes.Todas.Length);
            foreach (var tipo in Configuracoes.Todas)
                Assert.Same(terminal.Container.GetRequiredService(tipo), terminal.Container.GetRequiredService(tipo));
        }
    }
}
