using System;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVersionamento.AgregadoVersao
{
    /// <summary>The version of the stored data, and when it last changed.</summary>
    public sealed class Versao
    {
        /// <summary>The version this build of the data structure has.</summary>
        public static readonly Version VersaoAtual = new Version(1, 0);

        public Versao(Version valor)
        {
            Valor = valor;
            UltimaAtualizacao = DateTime.UtcNow;
        }

        public Version Valor { get; private set; }

        public DateTime UltimaAtualizacao { get; private set; }

        public DomainEventCollection Atualizar(Version valor)
        {
            if (Valor == valor)
                return DomainEventCollection.NenhumaAlteracao;

            Valor = valor;
            UltimaAtualizacao = DateTime.UtcNow;
            return DomainEventCollection.Vazia;
        }
    }
}
