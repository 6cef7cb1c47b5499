/*
 * Declares the commands that link a fleet to an activity and remove that link. The link has no
 * identity of its own: the int pair Frota and Atividade names it, so both are needed to remove it.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.FrotasAtividade
{
    public sealed class CadastrarFrotaAtividade : Command
    {
        public CadastrarFrotaAtividade(int frota, int atividade)
        {
            Frota = frota;
            Atividade = atividade;
        }

        public int Frota { get; }

        public int Atividade { get; }
    }

    public sealed class DescadastrarFrotaAtividade : Command
    {
        public DescadastrarFrotaAtividade(int frota, int atividade)
        {
            Frota = frota;
            Atividade = atividade;
        }

        public int Frota { get; }

        public int Atividade { get; }
    }
}
