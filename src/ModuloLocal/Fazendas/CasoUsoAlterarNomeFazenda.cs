/*
 * Handles the command that renames a farm. The farm is restored, the new name is wrapped in
 * NomeEntidade and applied to the aggregate, and an unchanged name ends the call without events. A
 * changed name is then checked for uniqueness. If it is free, synchronization is prepared, the
 * farm and the synchronization data are saved in one unit of work, and NomeFazendaAlterado is
 * returned.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Eventos;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoFazenda;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Fazendas
{
    internal sealed class CasoUsoAlterarNomeFazenda : CommandHandler<AlterarNomeFazenda>
    {
        private readonly RepositorioFazenda repositorioFazenda;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFazenda comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeFazenda(RepositorioFazenda repositorioFazenda, Sincronizador sincronizador, ProvedorComandosSincronizacaoFazenda comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFazenda = repositorioFazenda;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeFazenda request, CancellationToken cancellationToken)
        {
            var fazenda = await repositorioFazenda.Restaurar(new Capacidade.Dominio.Estrutura.Modelo.ModuloLocal.IdentidadeFazenda(request.Identidade), cancellationToken).NoSync();

            if (fazenda == null)
                return Resultado.Evento(new FazendaNaoEncontrada(request.Identidade));

            // The same NomeEntidade instance feeds both the aggregate change and the uniqueness
            // query.
            var nomeEntidade = new NomeEntidade(request.NovoNome);

            var eventos = fazenda.AlterarNome(nomeEntidade);

            // The no-change check comes before NomeExiste, so keeping the current name returns
            // NenhumEvento without querying the repository.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            var nomeJaExiste = await repositorioFazenda.NomeExiste(nomeEntidade, cancellationToken).NoSync();

            // When the name is taken, the in-memory aggregate already holds the new name, but it
            // is never saved. The conflict event uses nomeEntidade.Valor rather than the raw
            // request text.
            if (nomeJaExiste)
                return Resultado.Evento(new NomeFazendaJaExiste(nomeEntidade.Valor));

            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Commit is reached only after both the farm save and the synchronization save
            // complete on the shared context.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioFazenda.Salvar(fazenda, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new NomeFazendaAlterado(request.Identidade, request.NovoNome));
        }
    }
}
