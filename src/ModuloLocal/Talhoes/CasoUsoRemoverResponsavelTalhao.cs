/*
 * Removes a person from the responsaveis of a talhao. The handler checks that both the talhao and
 * the person exist, returning an event for whichever is missing, then lets the talhao aggregate
 * apply the removal. When the aggregate reports no change, the handler returns no events and
 * writes nothing. Otherwise it saves the talhao and the synchronization commands in one unit of
 * work.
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
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion.Injection;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Talhoes
{
    [Injectable]

    internal sealed class CasoUsoRemoverResponsavelTalhao : CommandHandler<RemoverResponsavelTalhao>
    {
        private readonly RepositorioTalhao repositorioTalhao;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTalhao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoRemoverResponsavelTalhao(RepositorioTalhao repositorioTalhao
            , RepositorioPessoa repositorioPessoa
            , Sincronizador sincronizador
            , ProvedorComandosSincronizacaoTalhao comandosSincronizacao
            , UnitOfWorkFactory unitOfWorkFactory
        )
        {
            this.repositorioTalhao = repositorioTalhao;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(RemoverResponsavelTalhao request, CancellationToken cancellationToken)
        {
            // The talhao is checked before the person, so if both are missing only
            // TalhaoNaoEncontrado is returned.
            var talhao = await this.repositorioTalhao.Restaurar(new IdentidadeTalhao(request.Identidade), cancellationToken).NoSync();
            if(talhao == null)
                return Resultado.Evento(new TalhaoNaoEncontrado(request.Identidade));

            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            bool pessoaExiste = await this.repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
            if(!pessoaExiste)
                return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            // The aggregate decides whether the removal changes it and reports that as events;
            // here those events are only inspected, never returned.
            var eventos = talhao.RemoverResponsavel(identidadePessoa);
            // A no-change result ends the command with no events before synchronization is
            // initialized, so nothing is written or synchronized.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            var sincronizacao = await this.sincronizador
                    .Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Salvar persists the changed talhao and shares unitOfWork.Context with the
                // synchronization save, so both are committed together.
                await this.repositorioTalhao.Salvar(talhao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new ResponsavelTalhaoRemovido(request.Identidade, request.IdentidadePessoa));
        }
    }
}
