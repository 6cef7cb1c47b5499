/*
 * Models a device that belongs to a company and can be put on or taken off a work front. Each
 * change method compares the new value with the current one through object.Equals. When they
 * match, it leaves state alone and returns NenhumaAlteracao; otherwise it assigns the value and
 * returns Vazia.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoDispositivo
{
    /// <summary>A device of a company, optionally on a work front (null when on none).</summary>
    public sealed class Dispositivo
    {
        public Dispositivo(IdentidadeDispositivo identidade, NomeEntidade nome, IdentidadeEmpresa empresa)
        {
            Identidade = identidade;
            Nome = nome;
            Empresa = empresa;
        }

        public IdentidadeDispositivo Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        public IdentidadeEmpresa Empresa { get; private set; }

        /// <summary>
        /// Starts null because the constructor never sets it; only AlterarFrenteTrabalho assigns
        /// it.
        /// </summary>
        public IdentidadeFrenteTrabalho FrenteTrabalho { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade novoNome)
        {
            // object.Equals treats two nulls as equal, so renaming a nameless device to null
            // counts as no change.
            if (Equals(Nome, novoNome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = novoNome;
            return DomainEventCollection.Vazia;
        }

        /// <summary>
        /// Follows the same compare-then-assign steps; a null company differs from a set one, so it
        /// is stored.
        /// </summary>
        public DomainEventCollection ReassociarEmpresa(IdentidadeEmpresa novaEmpresa)
        {
            if (Equals(Empresa, novaEmpresa))
                return DomainEventCollection.NenhumaAlteracao;

            Empresa = novaEmpresa;
            return DomainEventCollection.Vazia;
        }

        /// <summary>Puts the device on a work front, or takes it off when given null.</summary>
        public DomainEventCollection AlterarFrenteTrabalho(IdentidadeFrenteTrabalho novaFrenteTrabalho)
        {
            if (Equals(FrenteTrabalho, novaFrenteTrabalho))
                return DomainEventCollection.NenhumaAlteracao;

            FrenteTrabalho = novaFrenteTrabalho;
            return DomainEventCollection.Vazia;
        }
    }
}
