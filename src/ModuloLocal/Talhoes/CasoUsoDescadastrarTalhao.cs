/*
 * Removes an existing talhao. The handler restores it by identity and asks the bus for the sum of
 * references to it, refusing removal when that total is above zero. Otherwise it prepares
 * synchronization commands and, inside one unit of work, removes the talhao and saves the
 * synchronization before committing. Each rejection is returned as an event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoTalhao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Infrastructure.DependencyInversion.Injection;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Talhoes
{
    [Injectable]

    internal sealed class CasoUsoDescadastrarTalhao : CommandHandler<DescadastrarTalhao>
    {
        private readonly Bus bus;
        private readonly RepositorioTalhao repositorioTalhao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTalhao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarTalhao(Bus bus
            , RepositorioTalhao repositorioTalhao
            , Sincronizador sincronizador
            , ProvedorComandosSincronizacaoTalhao comandosSincronizacao
            , UnitOfWorkFactory unitOfWorkFactory
        )
        {
            this.bus = bus;
            this.repositorioTalhao = repositorioTalhao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarTalhao request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeTalhao(request.Identidade);
            // A null result means no talhao has this identity, and the command stops with
            // TalhaoNaoEncontrado before any reference lookup.
            var talhao = await this.repositorioTalhao.Restaurar(identidade, cancellationToken).NoSync();
            if(talhao == null)
                return Resultado.Evento(new TalhaoNaoEncontrado(request.Identidade));

            var referenciasTalhao = await this.CalcularReferenciasTalhao(identidade, cancellationToken).NoSync();
            // Any reference blocks removal: a total of 0 lets it proceed, while 1 or more returns
            // NaoPermitidoDescadastrarTalhaoComSubordinados.
            if(referenciasTalhao.Total > 0)
                return Resultado.Evento(new NaoPermitidoDescadastrarTalhaoComSubordinados(identidade.Valor));

            var sincronizacao = await this.sincronizador
                    .Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The removal and the synchronization save share unitOfWork.Context, and Commit runs
            // only after both finish, so they commit as one.
            using(var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await this.repositorioTalhao.Remover(talhao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new TalhaoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// The count comes from whatever handles ObterSomaReferenciasTalhao on the bus; this class
        /// reads only its Total.
        /// </summary>
        private Task<SomaReferenciasTalhao> CalcularReferenciasTalhao(IdentidadeTalhao identidade, CancellationToken cancellationToken)
        {
            return this.bus.Send(new ObterSomaReferenciasTalhao(identidade.Valor), cancellationToken);
        }
    }
}
