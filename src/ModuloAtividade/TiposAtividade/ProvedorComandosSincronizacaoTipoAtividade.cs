/*
 * Maps activity-type messages for renaming, registering and unregistering to synchronization
 * commands returned as IEnumerable<Command>. The registration overload additionally takes an int
 * identidade, and it is the only one here that does.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.TiposAtividade
{
    public interface ProvedorComandosSincronizacaoTipoAtividade
    {
        IEnumerable<Command> CriarComandos(AlterarNomeTipoAtividade mensagem);
        IEnumerable<Command> CriarComandos(CadastrarTipoAtividade mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarTipoAtividade mensagem);
    }
}
