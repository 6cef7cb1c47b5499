/*
 * Aplicativo keeps a fixed Identidade and a Nome that only AlterarNome changes. AlterarNome
 * compares through object.Equals, so an equal name, or null against null, returns NenhumaAlteracao
 * and leaves state alone; any other name is stored and Vazia returned.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAplicativo
{
    public sealed class Aplicativo
    {
        public Aplicativo(IdentidadeAplicativo identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeAplicativo Identidade { get; }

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
