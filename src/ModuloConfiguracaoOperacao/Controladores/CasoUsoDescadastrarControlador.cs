/*
 * Handles a removal command for a controller. It restores the controller aggregate by identity and
 * returns ControladorNaoEncontrado when the repository yields null. Otherwise it prepares
 * synchronization commands from the request, then removes the aggregate and saves the
 * synchronization in one unit of work. The success event is filled from the restored aggregate, so
 * loading it first serves both Remover and the event's contents.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.Controladores;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.Controladores.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoControlador;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Dominio.Aplicacao;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.Controladores
{
    internal sealed class CasoUsoDescadastrarControlador : CommandHandler<DescadastrarControlador>
    {
        private readonly Bus bus;
        private readonly RepositorioControlador repositorioControlador;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoControlador comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarControlador(Bus bus,
                                              RepositorioControlador repositorioControlador,
                                              Sincronizador sincronizador,
                                              ProvedorComandosSincronizacaoControlador comandosSincronizacao,
                                              UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioControlador = repositorioControlador;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarControlador request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeControlador(request.Identidade);
            // Null from Restaurar is the only not-found signal, and no synchronization or unit of
            // work is created on that path.
            var controlador = await repositorioControlador.Restaurar(identidade, cancellationToken).NoSync();
            if (controlador == null)
            {
                return Resultado.Evento(new ControladorNaoEncontrado(request.Identidade));
            }
            // CriarComandos receives the request, not the controller, so the synchronization
            // commands are derived from the incoming command data.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin must complete before Remover and the synchronization use
                // unitOfWork.Context. Commit is reached only if both writes finish without
                // throwing.
                await unitOfWork.Begin().NoSync();
                await repositorioControlador.Remover(controlador, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // SecaoProdutoAplicacao, Nome and NumeroControlador are each read through Valor from
            // the aggregate loaded before removal. This gives event consumers the removed
            // controller's details.
            return Resultado.Evento(new ControladorDescadastrado(request.Identidade,
                                                                      controlador.SecaoProdutoAplicacao.Valor,
                                                                      controlador.Nome.Valor,
                                                                      controlador.NumeroControlador.Valor));
        }
    }
}
