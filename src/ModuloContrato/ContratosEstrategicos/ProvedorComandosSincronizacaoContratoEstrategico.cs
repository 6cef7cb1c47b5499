/*
 * Builds synchronization commands for strategic-contract messages, covering registration,
 * unregistration, and changes to the contract's name, dates or status. Each overload returns
 * IEnumerable<Command> for Sincronizador.Inicializar, and registration takes only the message,
 * without the int identidade that some other providers receive.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosEstrategicos
{
    public interface ProvedorComandosSincronizacaoContratoEstrategico
    {
        IEnumerable<Command> CriarComandos(AlterarNomeContratoEstrategico mensagem);
        IEnumerable<Command> CriarComandos(AlterarDatasContratoEstrategico mensagem);
        IEnumerable<Command> CriarComandos(AlterarStatusContratoEstrategico mensagem);
        IEnumerable<Command> CriarComandos(CadastrarContratoEstrategico mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarContratoEstrategico mensagem);
    }
}
