// Stand-in for the maker's mathematics library: a plane position, the coarse clock of the machine's messages and
// the shape map that holds the polygons loaded for a work.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Solribex.Mathematics.Model.Geographic
{
    public readonly record struct Position2D(double X, double Y)
    {
        public static Position2D Zero => new Position2D(0, 0);

        public override string ToString() => string.Format(CultureInfo.CurrentCulture, "({0}; {1})", X, Y);
    }
}

namespace Solribex.Mathematics.Model.TimeDate
{
    /// <summary>A moment in whole seconds since the epoch, 2000-01-01 UTC.</summary>
    public readonly record struct CoarseSolribexEpochDateTime(uint Segundos)
    {
        private static readonly DateTime Epoca = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static CoarseSolribexEpochDateTime Now => new CoarseSolribexEpochDateTime((uint)(DateTime.UtcNow - Epoca).TotalSeconds);

        public override string ToString() => Epoca.AddSeconds(Segundos).ToString(CultureInfo.CurrentCulture);
    }
}

namespace Solribex.Mathematics.Model.GeoMapping
{
    using Solribex.Mathematics.Model.Geographic;

    public enum ShapeType
    {
        Poligono,
    }

    /// <summary>The points of each polygon of a shape.</summary>
    public sealed record InformacaoShapePoligono(IReadOnlyList<IReadOnlyList<Position2D>> Poligonos);

    public sealed class InformacaoShapeLinha
    {
    }

    public sealed class InformacaoShapePonto
    {
    }

    public sealed class ShapeMap
    {
        public ShapeMap(ShapeType tipo) => Tipo = tipo;

        public ShapeType Tipo { get; }

        public List<IReadOnlyList<Position2D>> Poligonos { get; } = new List<IReadOnlyList<Position2D>>();

        public InformacaoShapePoligono ToInformacaoShapePoligono() =>
            new InformacaoShapePoligono(Poligonos.Select(poligono => (IReadOnlyList<Position2D>)poligono.ToArray()).ToArray());
    }
}
