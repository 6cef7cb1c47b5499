using System;
using System.Collections.Generic;
using System.Linq;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo
{
    /// <summary>
    /// A contour: the points of an outline in order, each point its coordinates. Immutable: it
    /// keeps its own copy of the points and hands out copies; two contours are equal when they
    /// hold the same points in the same order.
    /// </summary>
    public sealed record Geometria
    {
        private readonly double[][] pontos;

        public Geometria(double[][] valor)
        {
            pontos = (valor ?? throw new ArgumentNullException(nameof(valor))).Select(Copiar).ToArray();
        }

        /// <summary>Copies of the points, in order.</summary>
        public IReadOnlyList<double[]> Valor => pontos.Select(Copiar).ToList();

        public bool Equals(Geometria other)
        {
            return other is not null
                && pontos.Length == other.pontos.Length
                && pontos.Zip(other.pontos, Iguais).All(igual => igual);
        }

        public override int GetHashCode()
        {
            var hash = new HashCode();
            foreach (var ponto in pontos)
                foreach (var coordenada in ponto ?? Array.Empty<double>())
                    hash.Add(coordenada);
            return hash.ToHashCode();
        }

        private static double[] Copiar(double[] ponto)
        {
            return ponto == null ? null : (double[])ponto.Clone();
        }

        private static bool Iguais(double[] a, double[] b)
        {
            return ReferenceEquals(a, b) || (a != null && b != null && a.SequenceEqual(b));
        }
    }
}
