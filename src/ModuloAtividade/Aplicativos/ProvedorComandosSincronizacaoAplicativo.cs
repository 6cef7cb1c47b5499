/*
 * Maps application messages for renaming, registering and unregistering to IEnumerable<Command>,
 * the type Sincronizador.Inicializar accepts. Only the registration overload also receives an int
 * identidade beside the message.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Aplicativos
{
    public interface ProvedorComandosSincronizacaoAplicativo
    {
        IEnumerable<Command> CriarComandos(AlterarNomeAplicativo mensagem);
        IEnumerable<Command> CriarComandos(CadastrarAplicativo mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarAplicativo mensagem);
    }
}
