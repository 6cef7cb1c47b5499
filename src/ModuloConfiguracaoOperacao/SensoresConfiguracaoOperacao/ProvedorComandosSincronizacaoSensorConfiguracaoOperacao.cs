/*
 * Produces synchronization commands for sensors of an operation configuration, covering
 * registration, unregistration and changes to the sensor's name or number. Each overload takes
 * only the message and returns IEnumerable<Command>, the type Sincronizador.Inicializar receives.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao
{
    public interface ProvedorComandosSincronizacaoSensorConfiguracaoOperacao
    {
        IEnumerable<Command> CriarComandos(CadastrarSensorConfiguracaoOperacao mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarSensorConfiguracaoOperacao mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeSensorConfiguracaoOperacao mensagem);
        IEnumerable<Command> CriarComandos(AlterarNumeroSensorConfiguracaoOperacao mensagem);
    }
}
