/*
 * Handles the command that links a fleet to an activity. The request's two int ids are wrapped in
 * Atributos, and PreValidacao checks that both the activity and the fleet exist. Only when it
 * reports no errors is a FrotaAtividade built from the composite identity and added within a unit
 * of work. The returned event carries the fleet and activity ids read back from the new link's
 * identity.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.FrotasAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.FrotasAtividade.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoFrotaAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.FrotasAtividade
{
    internal sealed class CasoUsoCadastrarFrotaAtividade : CommandHandler<CadastrarFrotaAtividade>
    {
        private readonly RepositorioFrotaAtividade repositorioFrotaAtividade;
        private readonly RepositorioAtividade repositorioAtividade;
        private readonly RepositorioFrota repositorioFrota;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarFrotaAtividade(
            RepositorioFrotaAtividade repositorioFrotaAtividade,
            RepositorioAtividade repositorioAtividade,
            RepositorioFrota repositorioFrota,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFrotaAtividade = repositorioFrotaAtividade;
            this.repositorioAtividade = repositorioAtividade;
            this.repositorioFrota = repositorioFrota;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarFrotaAtividade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Frota, request.Atividade);

            // PreValidacao signals success with null rather than an empty sequence, so this null
            // check is what separates a valid request from an error result.
            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            var identidade = new IdentidadeFrotaAtividade(atributos.Frota, atributos.Atividade);
            return await Handle(identidade, cancellationToken).NoSync();
        }

        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            // The activity is checked before the fleet, so if both are missing only
            // AtividadeNaoEncontrada is returned.
            bool atividadeFoiEncontrada = await repositorioAtividade.Existe(atributos.Atividade, cancellationToken).NoSync();
            if (!atividadeFoiEncontrada)
                return Resultado.Evento(new AtividadeNaoEncontrada(atributos.Atividade.Valor));

            bool frotaFoiEncontrada = await repositorioFrota.Existe(atributos.Frota, cancellationToken).NoSync();
            if (!frotaFoiEncontrada)
                return Resultado.Evento(new FrotaNaoEncontrada(atributos.Frota.Valor));
            
            // Null here means both lookups succeeded; any non-null return is the not-found event
            // for the first missing side.
            return null;
        }

        /// <summary>
        /// This private overload is reached only after validation and does not re-check existence,
        /// so any caller must run PreValidacao first.
        /// </summary>
        async Task<IEnumerable<EventMessage>> Handle(IdentidadeFrotaAtividade identidade, CancellationToken cancellationToken)
        {
            var frotaAtividade = new FrotaAtividade(identidade);

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioFrotaAtividade.Adicionar(frotaAtividade, unitOfWork.Context).NoSync();
                // Only the new link is written in this unit of work; no sync commands are recorded
                // on this path.
                unitOfWork.Commit();
            }

            return Resultado.Evento(new FrotaAtividadeCadastrado(
                frotaAtividade.Identidade.Frota.Valor,
                frotaAtividade.Identidade.Atividade.Valor));
        }

        /// <summary>
        /// Groups the two typed identities built from the request so that PreValidacao and the
        /// composite identity use the same values.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadeAtividade Atividade;
            public readonly IdentidadeFrota Frota;
            /// <summary>
            /// Parameters are fleet first, then activity, matching the call in Handle; since both
            /// are int, swapped arguments would compile and silently exchange the ids.
            /// </summary>
            public Atributos(int frota, int atividade)
            {
                Atividade = new IdentidadeAtividade(atividade);
                Frota = new IdentidadeFrota(frota);
            }
        }
    }
}
