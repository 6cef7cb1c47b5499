using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistImplemento
{
    public sealed class ChecklistImplemento
    {
        public ChecklistImplemento(IdentidadeChecklistImplemento identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeChecklistImplemento Identidade { get; }

        public NomeEntidade Nome { get; private set; }
    }
}
