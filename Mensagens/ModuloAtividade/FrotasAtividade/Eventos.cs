/*
 * Declares the events for fleet-to-activity links: not found, registered and removed. Each names
 * the link by the same Frota and Atividade pair the commands use and carries no other data.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.FrotasAtividade.Eventos
{
    /// <summary>
    /// Unlike the single-identity not-found events of the other modules, this one needs both ints,
    /// since a link has no single identity.
    /// </summary>
    public sealed class FrotaAtividadeNaoEncontrado : EventMessage
    {
        public FrotaAtividadeNaoEncontrado(int frota, int atividade)
        {
            Frota = frota;
            Atividade = atividade;
        }

        public int Frota { get; }

        public int Atividade { get; }
    }

    public sealed class FrotaAtividadeCadastrado : EventMessage
    {
        public FrotaAtividadeCadastrado(int frota, int atividade)
        {
            Frota = frota;
            Atividade = atividade;
        }

        public int Frota { get; }

        public int Atividade { get; }
    }

    public sealed class FrotaAtividadeDescadastrado : EventMessage
    {
        public FrotaAtividadeDescadastrado(int frota, int atividade)
        {
            Frota = frota;
            Atividade = atividade;
        }

        public int Frota { get; }

        public int Atividade { get; }
    }
}
