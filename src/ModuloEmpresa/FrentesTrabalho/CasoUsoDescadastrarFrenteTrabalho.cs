/*
 * Unregisters a work front. It restores the work front, asks over the bus how many references
 * point to it, and removes it only when that count is zero. The removal and its synchronization
 * record are written through one unit of work. A missing work front or any remaining reference
 * ends the request early with an event and no writes.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.FrentesTrabalho
{
    internal sealed class CasoUsoDescadastrarFrenteTrabalho :
        CommandHandler<DescadastrarFrenteTrabalho>
    {
        /// <summary>
        /// Used only to query the reference count, while the removal itself goes through the
        /// repository.
        /// </summary>
        private readonly Bus bus;
        private readonly RepositorioFrenteTrabalho repositorioFrenteTrabalho;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFrenteTrabalho comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarFrenteTrabalho(
            Bus bus,
            RepositorioFrenteTrabalho repositorioFrenteTrabalho,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrenteTrabalho comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioFrenteTrabalho = repositorioFrenteTrabalho;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarFrenteTrabalho request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeFrenteTrabalho(request.Identidade);
            var frenteTrabalho = await repositorioFrenteTrabalho.Restaurar(identidade, cancellationToken).NoSync();

            if(frenteTrabalho == null) return Resultado.Evento(new FrenteTrabalhoNaoEncontrada(request.Identidade));
            
            // The reference count is obtained before synchronization is initialized, so a blocked
            // removal leaves no synchronization behind.
            var referenciasFrenteTrabalho = await CalcularReferenciasFrenteTrabalho(identidade, cancellationToken).NoSync();
            // Any positive Total blocks the removal. For example, a Total of 0 lets it proceed,
            // while a Total of 2 returns NaoPermitidoDescadastrarFrenteTrabalhoComSubordinados.
            var houveReferencia = referenciasFrenteTrabalho.Total > 0;

            if(houveReferencia)
                return Resultado.Evento(new NaoPermitidoDescadastrarFrenteTrabalhoComSubordinados(identidade.Valor));

            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Begin comes before the writes. Remover and the synchronization save share
            // unitOfWork.Context and one Commit, which is skipped if either write throws.
            using(var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioFrenteTrabalho.Remover(frenteTrabalho, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new FrenteTrabalhoDescadastrada(request.Identidade));
        }

        /// <summary>
        /// Sends ObterSomaReferenciasFrenteTrabalho with the raw identity value and returns the bus
        /// task directly. The Total of the resulting SomaReferenciasFrenteTrabalho is what Handle
        /// compares with zero.
        /// </summary>
        private Task<SomaReferenciasFrenteTrabalho> CalcularReferenciasFrenteTrabalho(IdentidadeFrenteTrabalho identidade, CancellationToken cancellationToken)
            => bus.Send(new ObterSomaReferenciasFrenteTrabalho(identidade.Valor), cancellationToken);
    }
}
