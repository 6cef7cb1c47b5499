/*
 * Removes one person from a service order's responsibles. It first checks that the order exists
 * and then that the person exists, and either failure returns a single not-found event. It then
 * lets the aggregate perform the removal, and when the aggregate reports no change, nothing is
 * written and no event is returned. Otherwise it builds a synchronisation session from the
 * request, saves the order and the session through one unit-of-work context, commits, and returns
 * an event naming both the order and the person.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Infra = Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.OrdensServico
{
    internal sealed class CasoUsoRemoverResponsavelOrdemServico : Infra.CommandHandler<RemoverResponsavelOrdemServico>
    {
        private readonly RepositorioOrdemServico repositorioOrdemServico;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoOrdemServico comandosSincronizacao;
        private readonly Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoRemoverResponsavelOrdemServico(RepositorioOrdemServico repositorioOrdemServico, RepositorioPessoa repositorioPessoa, Sincronizador sincronizador,
            ProvedorComandosSincronizacaoOrdemServico comandosSincronizacao, Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioOrdemServico = repositorioOrdemServico;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<Infra.EventMessage>> Handle(RemoverResponsavelOrdemServico request, CancellationToken cancellationToken)
        {
            OrdemServico ordemServico = await repositorioOrdemServico.Restaurar(new IdentidadeOrdemServico(request.Identidade), cancellationToken).NoSync();
            // The order is looked up first, so when both the order and the person are missing,
            // only the order's not-found event is returned.
            if (ordemServico == null) return Resultado.Evento(new OrdemServicoNaoEncontrada(request.Identidade));

            IdentidadePessoa identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            bool pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
            // The person lookup only confirms that the person exists, and the aggregate is then
            // given the identity value rather than a loaded person.
            if (!pessoaExiste) return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            Solribex.Dominio.Modelo.DomainEventCollection eventos = ordemServico.RemoverResponsavel(identidadePessoa);
            // A NenhumaAlteracaoFoiRealizada event from the aggregate ends the command with an
            // empty result before any synchronisation session or transaction is created.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (Solribex.Domain.Application.UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioOrdemServico.Salvar(ordemServico, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                // An exception before Commit leaves the using block to dispose the unit of work
                // without a commit.
                unitOfWork.Commit();
            }

            return Resultado.Evento(new ResponsavelOrdemServicoRemovido(request.Identidade, request.IdentidadePessoa));
        }
    }
}
