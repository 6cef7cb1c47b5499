/*
 * Renames a device. It restores the device, wraps the new name in NomeEntidade and applies it on
 * the aggregate. It then rejects the name if another device already uses it. When the rename goes
 * through, it builds a synchronization session from the request and saves the device and the
 * session inside one unit of work. It returns a single NomeDispositivoAlterado event taken from
 * the request.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoDispositivo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Dispositivos
{
    internal sealed class CasoUsoAlterarNomeDispositivo : CommandHandler<AlterarNomeDispositivo>
    {
        private readonly RepositorioDispositivo repositorioDispositivo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoDispositivo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeDispositivo(
            RepositorioDispositivo repositorioDispositivo,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoDispositivo comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioDispositivo = repositorioDispositivo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeDispositivo request, CancellationToken cancellationToken)
        {
            Dispositivo dispositivo = await repositorioDispositivo.Restaurar(new IdentidadeDispositivo(request.Identidade), cancellationToken).NoSync();
            if (dispositivo == null) return Resultado.Evento(new DispositivoNaoEncontrado(request.Identidade));

            // The raw name is wrapped once. The same value goes to the aggregate, to the
            // uniqueness check and to the error event.
            NomeEntidade nomeEntidade = new NomeEntidade(request.NovoNome);

            DomainEventCollection eventos = dispositivo.AlterarNome(nomeEntidade);
            // The no-change check runs before the uniqueness check. Renaming a device to its
            // current name therefore returns no events instead of NomeDispositivoJaExiste, even
            // though the repository would find that name.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // The check runs only after the aggregate has accepted the change, so a taken name
            // means the restored aggregate is never saved.
            bool novoNomeJaExiste = await repositorioDispositivo.NomeExiste(nomeEntidade, cancellationToken).NoSync();
            if (novoNomeJaExiste) return Resultado.Evento(new NomeDispositivoJaExiste(nomeEntidade.Valor));

            // Synchronization commands are built only for a rename that passed every check.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // The device and the session are saved through the same context, and Commit runs
                // only after both saves finish.
                await unitOfWork.Begin().NoSync();
                await repositorioDispositivo.Salvar(dispositivo, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event uses the raw request values rather than the aggregate's state.
            return Resultado.Evento(new NomeDispositivoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
