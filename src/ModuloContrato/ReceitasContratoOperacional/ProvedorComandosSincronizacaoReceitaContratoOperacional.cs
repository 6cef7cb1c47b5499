/*
 * Maps ReceitaContratoOperacional messages to sequences of Command objects, with one CriarComandos
 * overload per message type. There are three alteration messages plus register and unregister.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ReceitasContratoOperacional;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ReceitasContratoOperacional
{
    /// <summary>
    /// None of these overloads takes an identity or aggregate argument, because every overload's
    /// only parameter is its message.
    /// </summary>
    public interface ProvedorComandosSincronizacaoReceitaContratoOperacional
    {
        IEnumerable<Command> CriarComandos(AlterarNumeroControladorReceitaContratoOperacional mensagem);

        IEnumerable<Command> CriarComandos(AlterarDosagemHectareReceitaContratoOperacional mensagem);

        IEnumerable<Command> CriarComandos(AlterarTotalProdutoReceitaContratoOperacional mensagem);

        IEnumerable<Command> CriarComandos(CadastrarReceitaContratoOperacional mensagem);

        IEnumerable<Command> CriarComandos(DescadastrarReceitaContratoOperacional mensagem);
    }
}
