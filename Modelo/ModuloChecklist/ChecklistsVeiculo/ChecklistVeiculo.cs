using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistVeiculo
{
    public sealed class ChecklistVeiculo
    {
        public ChecklistVeiculo(IdentidadeChecklistVeiculo identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeChecklistVeiculo Identidade { get; }

        public NomeEntidade Nome { get; }
    }
}
