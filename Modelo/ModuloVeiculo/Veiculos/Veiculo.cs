/*
 * Models a vehicle that belongs to a company and a fleet, may sit on a work front, and carries
 * optional machine characteristics plus activity and telemetry settings. Every change method
 * compares the new values with the current ones. When all of them match, it returns
 * NenhumaAlteracao without touching anything; otherwise it assigns them and returns Vazia. The
 * Definir methods set their group of values together, so a caller changing one value must pass the
 * current values of the others.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.Dimensions.Length;
using Solribex.Mathematics.Model.Dimensions.Power;
using Solribex.Mathematics.Model.Dimensions.Speed;
using Solribex.Mathematics.Model.Dimensions.Time;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo
{
    /// <summary>
    /// A vehicle of a company and a fleet, optionally on a work front, with its characteristics
    /// and its activity and telemetry behaviour; a characteristic or behaviour not given is null.
    /// </summary>
    public sealed class Veiculo
    {
        public Veiculo(IdentidadeVeiculo identidade, NomeEntidade nome, IdentidadeEmpresa empresa, IdentidadeFrota frota)
        {
            Identidade = identidade;
            Nome = nome;
            Empresa = empresa;
            Frota = frota;
        }

        public IdentidadeVeiculo Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        public IdentidadeEmpresa Empresa { get; private set; }

        public IdentidadeFrota Frota { get; private set; }

        /// <summary>
        /// Like every property below it, this stays null after construction until its change method
        /// is called.
        /// </summary>
        public IdentidadeFrenteTrabalho FrenteTrabalho { get; private set; }

        public MarcaMaquina Marca { get; private set; }

        public ModeloMaquina Modelo { get; private set; }

        /// <summary>
        /// These are nullable structs, so the == checks in the Definir methods use C#'s lifted
        /// equality, where null equals only null.
        /// </summary>
        public Horsepower? Potencia { get; private set; }

        public Metre? Largura { get; private set; }

        public Second? TempoEntrarParada { get; private set; }

        public Second? TempoSairParada { get; private set; }

        public KilometrePerHour? VelocidadeMinimaEntrarParada { get; private set; }

        public Second? IntervaloEnvioTelemetria { get; private set; }

        public Second? IntervaloRegistroTelemetria { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade novoNome)
        {
            if (Equals(Nome, novoNome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = novoNome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection ReassociarEmpresa(IdentidadeEmpresa novaEmpresa)
        {
            if (Equals(Empresa, novaEmpresa))
                return DomainEventCollection.NenhumaAlteracao;

            Empresa = novaEmpresa;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection ReassociarFrota(IdentidadeFrota novaFrota)
        {
            if (Equals(Frota, novaFrota))
                return DomainEventCollection.NenhumaAlteracao;

            Frota = novaFrota;
            return DomainEventCollection.Vazia;
        }

        /// <summary>Puts the vehicle on a work front, or takes it off when given null.</summary>
        public DomainEventCollection AlterarFrenteTrabalho(IdentidadeFrenteTrabalho novaFrenteTrabalho)
        {
            // Comparison goes through object.Equals, so putting the vehicle on the work front it
            // is already on returns NenhumaAlteracao.
            if (Equals(FrenteTrabalho, novaFrenteTrabalho))
                return DomainEventCollection.NenhumaAlteracao;

            FrenteTrabalho = novaFrenteTrabalho;
            return DomainEventCollection.Vazia;
        }

        /// <summary>
        /// Replaces all four characteristics at once. Example: with Largura at 3 m, a call with the
        /// same make, model and power but largura null fails the check, so all four are assigned
        /// and Largura becomes null.
        /// </summary>
        public DomainEventCollection DefinirCaracteristicas(MarcaMaquina marca, ModeloMaquina modelo, Horsepower? potencia, Metre? largura)
        {
            // Marca and Modelo are records, so object.Equals compares their text and two separate
            // instances with equal text count as unchanged.
            if (Equals(Marca, marca) && Equals(Modelo, modelo) && Potencia == potencia && Largura == largura)
                return DomainEventCollection.NenhumaAlteracao;

            Marca = marca;
            Modelo = modelo;
            Potencia = potencia;
            Largura = largura;
            return DomainEventCollection.Vazia;
        }

        /// <summary>
        /// Sets the three activity values as one group; null for any of them clears that value.
        /// </summary>
        public DomainEventCollection DefinirComportamentoAtividade(Second? tempoEntrarParada, Second? tempoSairParada, KilometrePerHour? velocidadeMinimaEntrarParada)
        {
            if (TempoEntrarParada == tempoEntrarParada && TempoSairParada == tempoSairParada && VelocidadeMinimaEntrarParada == velocidadeMinimaEntrarParada)
                return DomainEventCollection.NenhumaAlteracao;

            TempoEntrarParada = tempoEntrarParada;
            TempoSairParada = tempoSairParada;
            VelocidadeMinimaEntrarParada = velocidadeMinimaEntrarParada;
            return DomainEventCollection.Vazia;
        }

        /// <summary>
        /// Sets both telemetry intervals together; if either differs, both are written, so pass the
        /// current value of the one to keep.
        /// </summary>
        public DomainEventCollection DefinirComportamentoTelemetria(Second? intervaloEnvioTelemetria, Second? intervaloRegistroTelemetria)
        {
            if (IntervaloEnvioTelemetria == intervaloEnvioTelemetria && IntervaloRegistroTelemetria == intervaloRegistroTelemetria)
                return DomainEventCollection.NenhumaAlteracao;

            IntervaloEnvioTelemetria = intervaloEnvioTelemetria;
            IntervaloRegistroTelemetria = intervaloRegistroTelemetria;
            return DomainEventCollection.Vazia;
        }
    }
}
