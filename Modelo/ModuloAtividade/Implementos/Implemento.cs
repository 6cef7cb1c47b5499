/*
 * Implemento holds a fixed Identidade and TipoImplemento plus a Nome, Empresa, Fabricante, Largura
 * and TempoManobra that change only through its methods. Fabricante, Largura and TempoManobra are
 * not constructor inputs, so they start null until set. Each method follows one rule: when the new
 * value equals the current one it returns NenhumaAlteracao and leaves state as is, otherwise it
 * stores the value and returns Vazia.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.Dimensions.Length;
using Solribex.Mathematics.Model.Dimensions.Time;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplemento
{
    public sealed class Implemento
    {
        public Implemento(IdentidadeImplemento identidade, IdentidadeTipoImplemento tipoImplemento, NomeEntidade nome, IdentidadeEmpresa empresa)
        {
            Identidade = identidade;
            TipoImplemento = tipoImplemento;
            Nome = nome;
            Empresa = empresa;
        }

        public IdentidadeImplemento Identidade { get; }

        public IdentidadeTipoImplemento TipoImplemento { get; }

        public NomeEntidade Nome { get; private set; }

        public IdentidadeEmpresa Empresa { get; private set; }

        public Fabricante Fabricante { get; private set; }

        public Metre? Largura { get; private set; }

        public Second? TempoManobra { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;
            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        /// <summary>
        /// Fabricante is a record compared by its Valor string, so a new Fabricante("X") against a
        /// stored Fabricante("X") returns NenhumaAlteracao, while "x" counts as a change.
        /// </summary>
        public DomainEventCollection AlterarFabricante(Fabricante fabricante)
        {
            if (Equals(Fabricante, fabricante))
                return DomainEventCollection.NenhumaAlteracao;
            Fabricante = fabricante;
            return DomainEventCollection.Vazia;
        }

        /// <summary>
        /// Lifted == on Metre?: null against null counts as unchanged, and null against a value as
        /// a change, so passing null clears a set width.
        /// </summary>
        public DomainEventCollection AlterarLargura(Metre? largura)
        {
            if (Largura == largura)
                return DomainEventCollection.NenhumaAlteracao;
            Largura = largura;
            return DomainEventCollection.Vazia;
        }

        /// <summary>
        /// Same nullable rule as AlterarLargura: passing null after a time was set clears it and
        /// returns Vazia.
        /// </summary>
        public DomainEventCollection AlterarTempoManobra(Second? tempoManobra)
        {
            if (TempoManobra == tempoManobra)
                return DomainEventCollection.NenhumaAlteracao;
            TempoManobra = tempoManobra;
            return DomainEventCollection.Vazia;
        }

        /// <summary>
        /// object.Equals on the company identity: the same value returns NenhumaAlteracao, and a
        /// null against a set company counts as a change.
        /// </summary>
        public DomainEventCollection ReassociarEmpresa(IdentidadeEmpresa empresa)
        {
            if (Equals(Empresa, empresa))
                return DomainEventCollection.NenhumaAlteracao;
            Empresa = empresa;
            return DomainEventCollection.Vazia;
        }
    }
}
