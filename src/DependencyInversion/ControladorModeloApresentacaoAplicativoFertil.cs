/*
 * Builds the dependency container for the fertilizer application's presentation configurations by
 * passing a fixed list of registrations to ImmutableContainerBuilder when it is constructed.
 * GetRegistrations yields one CreateSingleton registration for each configuration class:
 * FertilSimulado, FertilNenhum and 28 combinations of motor, product, spraying and vehicle, 30 in
 * all, with no type listed twice. Apart from what the base holds, this class keeps no state.
 */
using Solribex.Infraestrutura.Dependency;
using System.Collections.Generic;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil.DependencyInversion
{
    /// <summary>
    /// The class is sealed, so the registration list cannot be extended through a subclass. To add
    /// a new configuration class, add a yield line to GetRegistrations.
    /// </summary>
    public sealed class ControladorModeloApresentacaoAplicativoFertil : ImmutableContainerBuilder
    {
        #region Construtores

        /// <summary>
        /// GetRegistrations has to be static because a constructor initializer cannot reach
        /// instance members. The iterator it returns runs lazily, so no CreateSingleton call
        /// happens until the base or later code enumerates the sequence.
        /// </summary>
        public ControladorModeloApresentacaoAplicativoFertil() : base(GetRegistrations())
        {
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Each yield return adds one registration, 30 at present. A class missing from this list
        /// is not registered by this builder, and a class listed twice would give the base a
        /// repeated registration.
        /// </summary>
        private static IEnumerable<ContainerRegistration> GetRegistrations()
        {
            // The two classes without motor, product and vehicle suffixes come first. The entries
            // that follow are not grouped by motor or product count, so check the whole list for
            // an existing combination before adding one.
            yield return
                CreateSingleton<FertilSimulado>();
            yield return
                CreateSingleton<FertilNenhum>();
            yield return
                CreateSingleton<FertilMotorEletricoUmProdutoPulverizacaoNenhumVeiculoNenhum>();
            yield return
                CreateSingleton<FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoNenhum>();
            yield return
                CreateSingleton<FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoNenhum>();
            yield return
                CreateSingleton<FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoNenhum>();
            yield return
                CreateSingleton<FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoGuia>();
            yield return
                CreateSingleton<FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoGuia>();
            yield return
                CreateSingleton<FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoGuia>();
            yield return
                CreateSingleton<FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoNenhum>();
            yield return
                CreateSingleton<FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoGuia>();
            yield return
                CreateSingleton<FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoNenhum>();
            yield return
                CreateSingleton<FertilMotorEletricoUmProdutoPulverizacaoNenhumVeiculoGuia>();
            yield return
                CreateSingleton<FertilMotorEletricoUmProdutoPulverizacaoTransistorVeiculoGuia>();
            yield return
                CreateSingleton<FertilMotorEletricoUmProdutoPulverizacaoTransistorVeiculoNenhum>();
            yield return
                CreateSingleton<FertilMotorEletricoUmProdutoPulverizacaoPonteHVeiculoNenhum>();
            yield return
                CreateSingleton<FertilMotorEletricoUmProdutoPulverizacaoPonteHVeiculoGuia>();
            yield return
                CreateSingleton<FertilMotorHidraulicoUmProdutoPulverizacaoTransistorVeiculoGuia>();
            yield return
                CreateSingleton<FertilMotorHidraulicoUmProdutoPulverizacaoTransistorVeiculoNenhum>();
            yield return
                CreateSingleton<FertilMotorHidraulicoUmProdutoPulverizacaoPonteHVeiculoGuia>();
            yield return
                CreateSingleton<FertilMotorHidraulicoUmProdutoPulverizacaoPonteHVeiculoNenhum>();
            yield return
                CreateSingleton<FertilMotorHidraulicoDoisProdutosPulverizacaoNenhumVeiculoNenhum>();
            yield return
                CreateSingleton<FertilMotorHidraulicoTresProdutosPulverizacaoNenhumVeiculoNenhum>();
            yield return
                CreateSingleton<FertilMotorHidraulicoTresProdutosPulverizacaoNenhumVeiculoGuia>();
            yield return
                CreateSingleton<FertilMotorHidraulicoTresProdutosPulverizacaoTransistorVeiculoNenhum>();
            yield return
                CreateSingleton<FertilMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoGuia>();
            yield return
                CreateSingleton<FertilMotorHidraulicoTresProdutosPulverizacaoTransistorVeiculoGuia>();
            yield return
                CreateSingleton<FertilMotorHidraulicoTresProdutosPulverizacaoPonteHVeiculoGuia>();
            yield return
                CreateSingleton<FertilMotorHidraulicoTresProdutosPulverizacaoPonteHVeiculoNenhum>();
            yield return
                CreateSingleton<FertilMotorHidraulicoDoisProdutosPulverizacaoNenhumVeiculoGuia>();
        }
        #endregion
    }
}
