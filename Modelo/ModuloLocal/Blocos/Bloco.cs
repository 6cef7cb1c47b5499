/*
 * Models a block of a farm. Its identity and owning farm are set at construction and never change.
 * Its name, area, contour and responsible people change only through its methods. Every one of
 * those methods returns DomainEventCollection.NenhumaAlteracao when the call would leave state as
 * it was, and DomainEventCollection.Vazia when it changed something. Area and contour start null.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.Dimensions.Area;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoBloco
{
    /// <summary>
    /// A block of a farm: its name, its optional area and contour, and the people in charge of it.
    /// </summary>
    public sealed class Bloco
    {
        /// <summary>
        /// Holds no duplicates, because AdicionarResponsavel checks Contains before adding; order
        /// of insertion is kept.
        /// </summary>
        private readonly List<IdentidadePessoa> responsaveis = new List<IdentidadePessoa>();

        public Bloco(IdentidadeBloco identidade, IdentidadeFazenda fazenda, NomeEntidade nome)
        {
            Identidade = identidade;
            Fazenda = fazenda;
            Nome = nome;
        }

        public IdentidadeBloco Identidade { get; }

        /// <summary>The farm the block lies in.</summary>
        public IdentidadeFazenda Fazenda { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>The area, or null when not known.</summary>
        public Hectare? Area { get; private set; }

        /// <summary>The contour, or null when not known.</summary>
        public Geometria Contorno { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarArea(Hectare? area)
        {
            // Equals on Hectare? handles nulls. Null against null is no change, null against a
            // value either way is a change, and two values compare by Hectare's own Equals.
            if (Equals(Area, area))
                return DomainEventCollection.NenhumaAlteracao;

            Area = area;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarContorno(Geometria contorno)
        {
            if (Equals(Contorno, contorno))
                return DomainEventCollection.NenhumaAlteracao;

            Contorno = contorno;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AdicionarResponsavel(IdentidadePessoa pessoa)
        {
            if (responsaveis.Contains(pessoa))
                return DomainEventCollection.NenhumaAlteracao;

            responsaveis.Add(pessoa);
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection RemoverResponsavel(IdentidadePessoa pessoa)
        {
            // List.Remove returns false when the person is absent, so removing someone not in
            // charge reports NenhumaAlteracao. Since no duplicates exist, one removal clears the
            // person entirely.
            if (!responsaveis.Remove(pessoa))
                return DomainEventCollection.NenhumaAlteracao;

            return DomainEventCollection.Vazia;
        }
    }
}
