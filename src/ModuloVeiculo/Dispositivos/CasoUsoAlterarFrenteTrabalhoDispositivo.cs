/*
 * Sets or clears the work front linked to a device. It restores the device and, when a work front
 * is given, checks that it exists. It then applies the change on the aggregate and stops with no
 * events if the aggregate reports that nothing changed. Otherwise it builds a synchronization
 * session from commands made for the request and saves the device and the session in one unit of
 * work. It answers with a single event built from the request.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoDispositivo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Dispositivos
{
    internal sealed class CasoUsoAlterarFrenteTrabalhoDispositivo : CommandHandler<AlterarFrenteTrabalhoDispositivo>
    {
        private readonly RepositorioFrenteTrabalho repositorioFrenteTrabalho;
        private readonly RepositorioDispositivo repositorioDispositivo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoDispositivo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarFrenteTrabalhoDispositivo(
            RepositorioFrenteTrabalho repositorioFrenteTrabalho,
            RepositorioDispositivo repositorioDispositivo,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoDispositivo comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFrenteTrabalho = repositorioFrenteTrabalho;
            this.repositorioDispositivo = repositorioDispositivo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarFrenteTrabalhoDispositivo request, CancellationToken cancellationToken)
        {
            Dispositivo dispositivo = await repositorioDispositivo.Restaurar(new IdentidadeDispositivo(request.Identidade), cancellationToken).NoSync();
            // A missing device ends the request before the work front is looked up, so only
            // DispositivoNaoEncontrado is reported even if both are invalid.
            if (dispositivo == null) return Resultado.Evento(new DispositivoNaoEncontrado(request.Identidade));

            // A null NovaFrenteTrabalho becomes a null identity, which asks the aggregate to leave
            // the device with no work front. Only a non-null identity is checked against the
            // repository.
            IdentidadeFrenteTrabalho frenteTrabalho = request.NovaFrenteTrabalho.HasValue ? new IdentidadeFrenteTrabalho(request.NovaFrenteTrabalho.Value) : null;
            if (frenteTrabalho != null)
            {
                bool frenteTrabalhoExiste = await repositorioFrenteTrabalho.Existe(frenteTrabalho, cancellationToken).NoSync();
                if (!frenteTrabalhoExiste) return Resultado.Evento(new FrenteTrabalhoNaoEncontrada(frenteTrabalho.Valor));
            }

            DomainEventCollection eventos = dispositivo.AlterarFrenteTrabalho(frenteTrabalho);
            // The collection is only checked for NenhumaAlteracaoFoiRealizada, and its other
            // events are discarded. For example, asking for the work front the device already has
            // returns no events and writes nothing.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // The session is built before the unit of work is opened and is only saved inside it.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin must come before both saves and Commit after them. If either save throws,
                // the using block disposes the unit of work without Commit having been called.
                await unitOfWork.Begin().NoSync();
                await repositorioDispositivo.Salvar(dispositivo, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event carries the request's nullable value, so a null reports that the work
            // front was removed.
            return Resultado.Evento(new FrenteTrabalhoDispositivoAlterada(request.Identidade, request.NovaFrenteTrabalho));
        }
    }
}
