/*
 * Is the controller-sensor version of the sensor providers. Registration, unregistration, rename
 * and renumber messages each map to an IEnumerable<Command> for Sincronizador.Inicializar, and no
 * overload takes an identidade, including the one for registration.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresControlador;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresControlador
{
    public interface ProvedorComandosSincronizacaoSensorControlador
    {
        IEnumerable<Command> CriarComandos(CadastrarSensorControlador mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarSensorControlador mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeSensorControlador mensagem);
        IEnumerable<Command> CriarComandos(AlterarNumeroSensorControlador mensagem);
    }
}
