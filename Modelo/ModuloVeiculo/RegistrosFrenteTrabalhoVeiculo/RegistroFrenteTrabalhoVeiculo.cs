using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoRegistroFrenteTrabalhoVeiculo
{
    /// <summary>
    /// One entry of a vehicle's work-front history: its identity holds all it records, the date
    /// the vehicle was put on the work front, the work front and the vehicle.
    /// </summary>
    public sealed class RegistroFrenteTrabalhoVeiculo
    {
        public RegistroFrenteTrabalhoVeiculo(IdentidadeRegistroFrenteTrabalhoVeiculo identidade)
        {
            Identidade = identidade;
        }

        public IdentidadeRegistroFrenteTrabalhoVeiculo Identidade { get; }
    }
}
