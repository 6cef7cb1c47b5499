// Stand-in for the host's synchronization with the field devices: sessions put their commands
// into the store's outbox within the unit of work, and each provider turns a message into the
// commands to send.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.CasosDeUso;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;

namespace Hospedeiro
{
    public sealed class SincronizadorMemoria : Sincronizador
    {
        private readonly ArmazemMemoria armazem;

        public SincronizadorMemoria(ArmazemMemoria armazem)
        {
            this.armazem = armazem;
        }

        public Task<SessaoSincronizacao> Inicializar(IEnumerable<Command> commands, CancellationToken cancellationToken)
        {
            return Task.FromResult<SessaoSincronizacao>(new Sessao(armazem, commands.ToList()));
        }

        private sealed class Sessao : SessaoSincronizacao
        {
            private readonly ArmazemMemoria armazem;
            private readonly List<Command> comandos;

            public Sessao(ArmazemMemoria armazem, List<Command> comandos)
            {
                this.armazem = armazem;
                this.comandos = comandos;
            }

            public Task Salvar(WorkContext context)
            {
                context.Enlist(() => armazem.Enviar(comandos));
                return Task.CompletedTask;
            }
        }
    }

    /// <summary>
    /// Answers every ProvedorComandosSincronizacaoX of src: the command to send is the message
    /// itself, or for a registration given its new identity, the ...ComIdentidade command holding
    /// that identity where one exists.
    /// </summary>
    public class ProvedorComandosSincronizacao : DispatchProxy
    {
        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            var mensagem = (Command)args[0];
            var comando = args.Length > 1 ? ComIdentidade(mensagem, args[1]) ?? mensagem : mensagem;
            return targetMethod.ReturnType.IsInstanceOfType(comando) ? comando : new[] { comando };
        }

        private static Command ComIdentidade(Command mensagem, object identidade)
        {
            var tipo = mensagem.GetType();
            var tipoComIdentidade = tipo.Assembly.GetType(tipo.FullName + "ComIdentidade");
            if (tipoComIdentidade == null)
                return null;
            var construtor = tipoComIdentidade.GetConstructors().Single();
            var argumentos = construtor.GetParameters().Select((p, i) => i == 0
                ? Convert.ChangeType(identidade, p.ParameterType)
                : tipo.GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).GetValue(mensagem));
            return (Command)construtor.Invoke(argumentos.ToArray());
        }
    }
}
