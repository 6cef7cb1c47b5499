/*
 * Renames a product type. It loads the aggregate by the request's identity and applies the new
 * name in memory. It stops early when the aggregate reports no change or when the repository finds
 * the name already in use. Only after those checks does it build synchronization commands from the
 * request. It then writes the aggregate and the synchronization through one unit of work's context
 * and calls Commit once.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.TiposProduto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.TiposProduto.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoTipoProduto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.TiposProduto
{
    internal sealed class CasoUsoAlterarNomeTipoProduto : CommandHandler<AlterarNomeTipoProduto>
    {
        private readonly RepositorioTipoProduto repositorioTipoProduto;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoProduto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeTipoProduto(RepositorioTipoProduto repositorioTipoProduto, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoProduto comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoProduto = repositorioTipoProduto;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeTipoProduto request, CancellationToken cancellationToken)
        {
            var tipoProduto = await repositorioTipoProduto.Restaurar(new IdentidadeTipoProduto(request.Identidade), cancellationToken).NoSync();
            // A missing aggregate is reported as the TipoProdutoNaoEncontrado event rather than by
            // throwing.
            if (tipoProduto == null) return Resultado.Evento(new TipoProdutoNaoEncontrado(request.Identidade));
            
            var nomeTipoCarga = new NomeEntidade(request.NovoNome);
            
            var eventos = tipoProduto.AlterarNome(nomeTipoCarga);
            // This test runs before the name lookup. Renaming to the value the record already
            // holds therefore returns no events and never reaches NomeExiste. The events from
            // AlterarNome are only inspected here; the returned event is built from the request.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;
            
            var nomeFoiEncontrado = await repositorioTipoProduto.NomeExiste(nomeTipoCarga, cancellationToken).NoSync();
            // On a duplicate, the aggregate has already been changed in memory but is never saved.
            if (nomeFoiEncontrado) return Resultado.Evento(new NomeTipoProdutoJaExiste(nomeTipoCarga.Valor));
            
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            // Both writes use unitOfWork.Context, so the renamed aggregate and the synchronization
            // are committed together. An exception before Commit leaves it uncalled when the using
            // block disposes the unit of work.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioTipoProduto.Salvar(tipoProduto, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            
            return Resultado.Evento(new NomeTipoProdutoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
