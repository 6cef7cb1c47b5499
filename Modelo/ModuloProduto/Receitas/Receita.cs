using System.Collections.Generic;
using System.Linq;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.ComponenteRegistrador;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita
{
    /// <summary>A named recipe: the products it is made of and their concentrations.</summary>
    public sealed class Receita
    {
        private ItemReceita[] items;

        public Receita(IdentidadeReceita identidade, NomeEntidade nome, IEnumerable<ItemReceita> items)
        {
            Identidade = identidade;
            Nome = nome;
            this.items = items.ToArray();
        }

        public IdentidadeReceita Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>The items in the order they were given.</summary>
        public IReadOnlyList<ItemReceita> Items => items.ToList().AsReadOnly();

        /// <summary>Gives the recipe another name; nothing changes when it already has this one.</summary>
        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome)) return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        /// <summary>
        /// Replaces the items; nothing changes when the new items equal the current ones in the
        /// same order. An empty list clears them.
        /// </summary>
        public DomainEventCollection AlterarItems(IEnumerable<ItemReceita> items)
        {
            var novos = items.ToArray();
            if (this.items.SequenceEqual(novos)) return DomainEventCollection.NenhumaAlteracao;

            this.items = novos;
            return DomainEventCollection.Vazia;
        }
    }
}
