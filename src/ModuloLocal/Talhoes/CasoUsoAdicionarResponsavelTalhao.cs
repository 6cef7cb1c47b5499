/*
 * Links a person to a talhao as one of its responsible people, after checking that both the talhao
 * and the person exist. The talhao aggregate is restored, changed in memory, and then saved
 * together with a synchronization session inside one unit of work. Each return path yields one
 * event or none: talhao not found, person not found, no event when the aggregate reports no
 * change, or a confirmation that the responsible person was added.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoTalhao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Talhoes
{
    internal sealed class CasoUsoAdicionarResponsavelTalhao : CommandHandler<AdicionarResponsavelTalhao>
    {
        private readonly RepositorioTalhao repositorioTalhao;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTalhao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAdicionarResponsavelTalhao(
            RepositorioTalhao repositorioTalhao,
            RepositorioPessoa repositorioPessoa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoTalhao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTalhao = repositorioTalhao;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AdicionarResponsavelTalhao request, CancellationToken cancellationToken)
        {
            // Restaurar yields null for an unknown identity, and that case is reported as a
            // TalhaoNaoEncontrado event rather than thrown.
            Talhao talhao = await repositorioTalhao.Restaurar(new IdentidadeTalhao(request.Identidade), cancellationToken).NoSync();
            if (talhao == null)
                return Resultado.Evento(new TalhaoNaoEncontrado(request.Identidade));

            IdentidadePessoa identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            // The person is only checked for existence here; the person aggregate is neither
            // loaded nor modified.
            bool pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
            if (!pessoaExiste)
                return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            // The change is applied only to the in-memory talhao, so any early return below leaves
            // storage untouched.
            DomainEventCollection eventos = talhao.AdicionarResponsavel(identidadePessoa);
            // A NenhumaAlteracaoFoiRealizada event means nothing changed, so no sync session is
            // started and nothing is saved, which makes a repeated identical command a no-op.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The sync session is built from the request before the transaction opens, but it is
            // written only through the unit of work below.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Both saves share unitOfWork.Context so the talhao and its sync commands are
                // committed together; an exception before Commit skips the commit.
                await unitOfWork.Begin().NoSync();
                await repositorioTalhao.Salvar(talhao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event carries the raw identifiers from the request, not the domain identity
            // objects.
            return Resultado.Evento(new ResponsavelTalhaoAdicionado(request.Identidade, request.IdentidadePessoa));
        }
    }
}
