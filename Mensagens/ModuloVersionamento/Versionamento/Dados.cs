/*
 * Versao is a read-only result holding an optional version string and an optional last-update
 * time; both default to null, so new Versao() carries neither.
 */
using System;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento.Dados
{
    /// <summary>The stored data version; empty when none is stored.</summary>
    public sealed class Versao
    {
        public Versao(string valor = null, DateTime? ultimaAtualizacao = null)
        {
            Valor = valor;
            UltimaAtualizacao = ultimaAtualizacao;
        }

        public string Valor { get; }

        public DateTime? UltimaAtualizacao { get; }
    }
}
