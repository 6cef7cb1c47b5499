/*
 * Builds synchronization commands for sensors of an application-product section, covering
 * registration, unregistration and changes to the sensor's name or number. Each overload takes
 * only the message and returns IEnumerable<Command>, which is what Sincronizador.Inicializar
 * accepts.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao
{
    public interface ProvedorComandosSincronizacaoSensorSecaoProdutoAplicacao
    {
        IEnumerable<Command> CriarComandos(CadastrarSensorSecaoProdutoAplicacao mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarSensorSecaoProdutoAplicacao mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeSensorSecaoProdutoAplicacao mensagem);
        IEnumerable<Command> CriarComandos(AlterarNumeroSensorSecaoProdutoAplicacao mensagem);
    }
}
