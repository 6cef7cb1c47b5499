/*
 * A named activity type with a fixed identity. AlterarNome is its only mutator: it returns
 * NenhumaAlteracao when the name already equals the new one by static Equals, and otherwise stores
 * the new name and returns Vazia.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoAtividade
{
    public sealed class TipoAtividade
    {
        public TipoAtividade(IdentidadeTipoAtividade identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeTipoAtividade Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;
            Nome = nome;
            return DomainEventCollection.Vazia;
        }
    }
}
