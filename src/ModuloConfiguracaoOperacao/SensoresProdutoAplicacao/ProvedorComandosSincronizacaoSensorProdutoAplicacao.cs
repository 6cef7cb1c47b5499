/*
 * Produces synchronization commands for application-product sensors, covering registration,
 * unregistration and changes to the sensor's name or number. Every overload takes only its
 * message, with no identidade, and returns IEnumerable<Command>, the type
 * Sincronizador.Inicializar accepts.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao
{
    public interface ProvedorComandosSincronizacaoSensorProdutoAplicacao
    {
        IEnumerable<Command> CriarComandos(CadastrarSensorProdutoAplicacao mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarSensorProdutoAplicacao mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeSensorProdutoAplicacao mensagem);
        IEnumerable<Command> CriarComandos(AlterarNumeroSensorProdutoAplicacao mensagem);
    }
}
