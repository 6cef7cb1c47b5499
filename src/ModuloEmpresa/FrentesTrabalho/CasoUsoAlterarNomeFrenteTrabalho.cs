/*
 * Renames a FrenteTrabalho. The handler restores it, applies the new NomeEntidade in memory and
 * returns early when the aggregate reports no change. It then rejects a name the repository says
 * already exists. Otherwise it saves the aggregate and the request's synchronization commands in
 * one unit of work and returns the renamed event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.FrentesTrabalho
{
    internal sealed class CasoUsoAlterarNomeFrenteTrabalho : CommandHandler<AlterarNomeFrenteTrabalho>
    {
        private readonly RepositorioFrenteTrabalho repositorioFrenteTrabalho;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFrenteTrabalho comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeFrenteTrabalho(
            RepositorioFrenteTrabalho repositorioFrenteTrabalho,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrenteTrabalho comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFrenteTrabalho = repositorioFrenteTrabalho;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeFrenteTrabalho request, CancellationToken cancellationToken)
        {
            var frenteTrabalho = await repositorioFrenteTrabalho.Restaurar(new IdentidadeFrenteTrabalho(request.Identidade), cancellationToken).NoSync();
            // A missing FrenteTrabalho yields the not-found event, and no further lookups run.
            if (frenteTrabalho == null) return Resultado.Evento(new FrenteTrabalhoNaoEncontrada(request.Identidade));
            var nomeEntidade = new NomeEntidade(request.NovoNome);
            // The rename is applied before any uniqueness check, so the aggregate itself decides
            // whether the name actually changes.
            var eventos = frenteTrabalho.AlterarNome(nomeEntidade);
            // Because the no-op test comes first, resending the current name returns no events
            // without ever calling NomeExiste.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;
            var nomeExiste = await repositorioFrenteTrabalho.NomeExiste(nomeEntidade, cancellationToken).NoSync();
            // On a duplicate name, the in-memory rename is discarded unsaved. The event carries
            // nomeEntidade.Valor rather than the raw request string.
            if (nomeExiste) return Resultado.Evento(new NomeFrenteTrabalhoJaExiste(nomeEntidade.Valor));
            // Synchronization commands are created only after every validation has passed, so
            // rejected renames produce none.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Both saves run against unitOfWork.Context after Begin; Commit follows only if
                // neither throws.
                await unitOfWork.Begin().NoSync();
                await repositorioFrenteTrabalho.Salvar(frenteTrabalho, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            return Resultado.Evento(new NomeFrenteTrabalhoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
