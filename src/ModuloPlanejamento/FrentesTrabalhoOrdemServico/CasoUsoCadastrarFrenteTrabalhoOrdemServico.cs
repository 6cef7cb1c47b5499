/*
 * Handles the CadastrarFrenteTrabalhoOrdemServico command by linking a FrenteTrabalho to an
 * OrdemServico. The public Handle wraps the two integer ids from the request in typed identities
 * through Atributos. PreValidacao then checks that both referenced records exist and returns a
 * not-found event for the first one that is missing. Only when both exist does the private Handle
 * build the new aggregate, prepare synchronization commands from the request, and write the
 * aggregate and the synchronization data through one unit of work before it commits. Each exit
 * returns Resultado.Evento built from a single event.
 */
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoOrdemServico;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoOrdemServico;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoOrdemServico.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico.Eventos;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.FrentesTrabalhoOrdemServico
{
    /// <summary>
    /// Dependencies are injected and kept read-only, so one handler instance holds no per-request
    /// state between calls.
    /// </summary>
    internal sealed class CasoUsoCadastrarFrenteTrabalhoOrdemServico : 
        CommandHandler<Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoOrdemServico.CadastrarFrenteTrabalhoOrdemServico>
    {
        readonly RepositorioFrenteTrabalhoOrdemServico repositorioFrenteTrabalhoOrdemServico;
        readonly RepositorioOrdemServico repositorioOrdemServico;
        readonly RepositorioFrenteTrabalho repositorioFrenteTrabalho;

        readonly Sincronizador sincronizador;
        readonly ProvedorComandosSincronizacaoFrenteTrabalhoOrdemServico comandosSincronizacao;
        readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarFrenteTrabalhoOrdemServico(
            RepositorioFrenteTrabalhoOrdemServico repositorioFrenteTrabalhoOrdemServico, 
            RepositorioOrdemServico repositorioOrdemServico, 
            RepositorioFrenteTrabalho repositorioFrenteTrabalho,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrenteTrabalhoOrdemServico comandosSincronizacao,  
            UnitOfWorkFactory unitOfWorkFactory)
        {            
            this.repositorioFrenteTrabalhoOrdemServico = repositorioFrenteTrabalhoOrdemServico;
            this.repositorioOrdemServico = repositorioOrdemServico;
            this.repositorioFrenteTrabalho = repositorioFrenteTrabalho;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Entry point for the command; it only validates and then hands off, so the persistence
        /// path lives in the private overload.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(
            Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoOrdemServico.CadastrarFrenteTrabalhoOrdemServico request, 
            CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.IdentidadeFrenteTrabalho, request.IdentidadeOrdemServico);

            // PreValidacao signals success with null, not an empty sequence, so any non-null value
            // is a finished error result.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();

            if (erros != null)
                return erros;

            // The composite identity is built only after both parts are known to exist, so the new
            // aggregate never points at a missing record.
            var identidade = new IdentidadeFrenteTrabalhoOrdemServico(atributos.FrenteTrabalho, atributos.OrdemServico);

            return await Handle(
                identidade,
                request,
                cancellationToken).NoSync();
        }

        /// <summary>
        /// Checks run in a fixed order: the FrenteTrabalho first, then the OrdemServico. If both
        /// are missing, only FrenteTrabalhoNaoEncontrada is reported and the second query is never
        /// made.
        /// </summary>
        async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            var frenteTrabalhoFoiEncontrada =
                await repositorioFrenteTrabalho.Existe(atributos.FrenteTrabalho, cancellationToken).NoSync();

            if (!frenteTrabalhoFoiEncontrada)
                return Resultado.Evento(new FrenteTrabalhoNaoEncontrada(atributos.FrenteTrabalho.Valor));

            var ordemServicoFoiEncontrada =
                await repositorioOrdemServico.Existe(atributos.OrdemServico, cancellationToken).NoSync();

            if (!ordemServicoFoiEncontrada)
                return Resultado.Evento(new OrdemServicoNaoEncontrada(atributos.OrdemServico.Valor));

            // Null means both records exist and the caller may go on.
            return null;
        }

        /// <summary>
        /// Overload with the same name, told apart by its IdentidadeFrenteTrabalhoOrdemServico
        /// parameter; it does the writing.
        /// </summary>
        async Task<IEnumerable<EventMessage>> Handle(
            IdentidadeFrenteTrabalhoOrdemServico identidade, 
            Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoOrdemServico.CadastrarFrenteTrabalhoOrdemServico request, 
            CancellationToken cancellationToken)
        {
            var frenteTrabalhoOrdemServico = new FrenteTrabalhoOrdemServico(identidade);

            // Synchronization is prepared from the raw request before the unit of work opens, so
            // this awaited call runs outside the transaction.
            var sincronizacao =
                await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The add and the synchronization save share unitOfWork.Context, so they belong to
                // the same transaction.
                await repositorioFrenteTrabalhoOrdemServico.Adicionar(frenteTrabalhoOrdemServico, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                // Commit is reached only when both writes above finished without throwing.
                unitOfWork.Commit();
            }

            // The event values are read back from the aggregate's identity, which here equal the
            // request's two ids; for example, ids 7 and 42 give an event carrying 7 and 42.
            return Resultado.Evento(
                new FrenteTrabalhoOrdemServicoCadastrado(
                    frenteTrabalhoOrdemServico.Identidade.FrenteTrabalho.Valor,
                    frenteTrabalhoOrdemServico.Identidade.OrdemServico.Valor));
        }

        /// <summary>
        /// Groups the two typed identities so PreValidacao and the identity build use the same
        /// converted values.
        /// </summary>
        readonly struct Atributos
        {
            public readonly IdentidadeFrenteTrabalho FrenteTrabalho;
            public readonly IdentidadeOrdemServico OrdemServico;

            public Atributos(int frota, int ordemServico)
            {
                FrenteTrabalho = new IdentidadeFrenteTrabalho(frota);
                OrdemServico = new IdentidadeOrdemServico(ordemServico);
            }
        }
    }
}
