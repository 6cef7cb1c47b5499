/*
 * Handles the command that links a work front to a micro-planning. The public Handle wraps the two
 * integer identities in Atributos. PreValidacao then checks that both referenced aggregates exist
 * and returns an error event for the first one missing. The private Handle overload creates the
 * link aggregate, adds it together with a synchronization session in one unit of work, and returns
 * a registration event. A null from PreValidacao signals that the handler should go on, while any
 * non-null list is returned to the caller unchanged.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoMicroPlanejamento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoMicroPlanejamento.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.FrentesTrabalhoMicroPlanejamento
{
    internal sealed class CasoUsoCadastrarFrenteTrabalhoMicroPlanejamento : CommandHandler<CadastrarFrenteTrabalhoMicroPlanejamento>
    {
        private readonly RepositorioFrenteTrabalhoMicroPlanejamento repositorioFrenteTrabalhoMicroPlanejamento;

        private readonly RepositorioMicroPlanejamento repositorioMicroPlanejamento;
        private readonly RepositorioFrenteTrabalho repositorioFrenteTrabalho;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFrenteTrabalhoMicroPlanejamento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarFrenteTrabalhoMicroPlanejamento(
            RepositorioFrenteTrabalhoMicroPlanejamento repositorioFrenteTrabalhoMicroPlanejamento,
            RepositorioMicroPlanejamento repositorioMicroPlanejamento,
            RepositorioFrenteTrabalho repositorioFrenteTrabalho,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrenteTrabalhoMicroPlanejamento comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFrenteTrabalhoMicroPlanejamento = repositorioFrenteTrabalhoMicroPlanejamento;
            this.repositorioMicroPlanejamento = repositorioMicroPlanejamento;
            this.repositorioFrenteTrabalho = repositorioFrenteTrabalho;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarFrenteTrabalhoMicroPlanejamento request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.IdentidadeFrenteTrabalho, request.IdentidadeMicroPlanejamento);

            // PreValidacao signals success with null, so the test is on null and not on an empty
            // list.
            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros is not null) return erros;

            // The link's identity is just the pair of the two identities; it has no separate key.
            var identidade = new IdentidadeFrenteTrabalhoMicroPlanejamento(atributos.FrenteTrabalho, atributos.MicroPlanejamento);
            return await Handle(identidade, request, cancellationToken).NoSync();
        }

        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            // The work front is checked before the micro-planning, so when both are missing only
            // FrenteTrabalhoNaoEncontrada is returned and the second lookup never runs.
            bool frenteTrabalhoFoiEncontrada = await repositorioFrenteTrabalho.Existe(atributos.FrenteTrabalho, cancellationToken).NoSync();
            if (!frenteTrabalhoFoiEncontrada) return Resultado.Evento(new FrenteTrabalhoNaoEncontrada(atributos.FrenteTrabalho.Valor));

            bool microPlanejamentoFoiEncontrado = await repositorioMicroPlanejamento.Existe(atributos.MicroPlanejamento, cancellationToken).NoSync();
            if (!microPlanejamentoFoiEncontrado) return Resultado.Evento(new MicroPlanejamentoNaoEncontrado(atributos.MicroPlanejamento.Valor));


            // Null means both aggregates exist; it is not an empty event list, and the public
            // Handle relies on that difference.
            return null;
        }
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeFrenteTrabalhoMicroPlanejamento identidade, CadastrarFrenteTrabalhoMicroPlanejamento request, CancellationToken cancellationToken)
        {
            // The aggregate is built only from its identity.
            var frenteTrabalhoMicroPlanejamento = new FrenteTrabalhoMicroPlanejamento(identidade);

            // The session is initialized before the unit of work opens and saved in its context,
            // so the added link and the synchronization data are committed together.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // The link is added as a new aggregate through Adicionar, inside the transaction
                // begun on the line above.
                await repositorioFrenteTrabalhoMicroPlanejamento.Adicionar(frenteTrabalhoMicroPlanejamento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event carries the raw values read back from the created aggregate's identity.
            return Resultado.Evento(
                new FrenteTrabalhoMicroPlanejamentoCadastrado(
                    frenteTrabalhoMicroPlanejamento.Identidade.FrenteTrabalho.Valor,
                    frenteTrabalhoMicroPlanejamento.Identidade.MicroPlanejamento.Valor));
        }

        /// <summary>
        /// Holds the two typed identities built from the request's integers, so PreValidacao and
        /// the identity constructor receive them together.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadeFrenteTrabalho FrenteTrabalho;
            public readonly IdentidadeMicroPlanejamento MicroPlanejamento;

            /// <summary>
            /// The parameter named frota feeds FrenteTrabalho. The caller passes
            /// IdentidadeFrenteTrabalho first, so argument order decides which value becomes which
            /// identity.
            /// </summary>
            public Atributos(int frota, int microPlanejamento)
            {
                FrenteTrabalho = new IdentidadeFrenteTrabalho(frota);
                MicroPlanejamento = new IdentidadeMicroPlanejamento(microPlanejamento);
            }
        }
    }
}
