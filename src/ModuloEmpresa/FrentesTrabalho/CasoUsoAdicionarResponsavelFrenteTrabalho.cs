/*
 * Adds a person as a responsável of a FrenteTrabalho. The handler restores the aggregate, confirms
 * the person exists and applies the change in memory. Only when the aggregate reports a real
 * change does it build synchronization commands from the request and save the aggregate together
 * with those commands in one unit of work. A failed lookup returns a not-found event and writes
 * nothing. A no-op change returns no events.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.FrentesTrabalho
{
    internal sealed class CasoUsoAdicionarResponsavelFrenteTrabalho : CommandHandler<AdicionarResponsavelFrenteTrabalho>
    {
        private readonly RepositorioFrenteTrabalho repositorioFrenteTrabalho;
        private readonly RepositorioPessoa repositorioPessoa;
        /// <summary>
        /// sincronizador turns the commands built by comandosSincronizacao into a synchronization
        /// object, whose Salvar joins the same unit-of-work Context as the aggregate save.
        /// </summary>
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFrenteTrabalho comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAdicionarResponsavelFrenteTrabalho(
            RepositorioFrenteTrabalho repositorioFrenteTrabalho,
            RepositorioPessoa repositorioPessoa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrenteTrabalho comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFrenteTrabalho = repositorioFrenteTrabalho;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AdicionarResponsavelFrenteTrabalho request, CancellationToken cancellationToken)
        {
            var frenteTrabalho = await repositorioFrenteTrabalho.Restaurar(new IdentidadeFrenteTrabalho(request.IdentidadeFrenteTrabalho), cancellationToken).NoSync();
            // A null restore means the FrenteTrabalho was not found, so the handler returns the
            // not-found event instead of throwing, and nothing is written.
            if (frenteTrabalho == null) return Resultado.Evento(new FrenteTrabalhoNaoEncontrada(request.IdentidadeFrenteTrabalho));
            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            // Only existence is checked here; the person aggregate is neither loaded nor changed,
            // so there is nothing of it to save.
            var pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
            if (!pessoaExiste) return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));
            // The change happens only in memory; the returned events are used just to detect a
            // no-op and are never passed back to the caller.
            var eventos = frenteTrabalho.AdicionarResponsavel(identidadePessoa);
            // When the aggregate reports NenhumaAlteracaoFoiRealizada, the handler returns an
            // empty result and skips both synchronization and persistence.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;
            // Synchronization is set up before the unit of work is created, so this await runs
            // outside it; only the resulting Salvar happens inside.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin has to precede both saves so they share unitOfWork.Context. Commit is
                // reached only after both saves complete, so an exception in either skips it.
                await unitOfWork.Begin().NoSync();
                await repositorioFrenteTrabalho.Salvar(frenteTrabalho, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The success event is built from the request's two identities, not from the
            // aggregate's events.
            return Resultado.Evento(new ResponsavelFrenteTrabalhoAdicionado(request.IdentidadeFrenteTrabalho, request.IdentidadePessoa));
        }
    }
}
