/*
 * Changes the PermissaoPlanejamento of a FrenteTrabalho. The handler restores the aggregate,
 * converts the request's value to the domain enum by name and applies it. It stops with no events
 * when nothing changed. Otherwise it persists the aggregate plus the request's synchronization
 * commands in one unit of work and reports the new permission.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.FrentesTrabalho
{
    internal sealed class CasoUsoAlterarPermissaoPlanejamentoFrenteTrabalho : CommandHandler<AlterarPermissaoPlanejamentoFrenteTrabalho>
    {
        private readonly RepositorioFrenteTrabalho repositorioFrenteTrabalho;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFrenteTrabalho comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarPermissaoPlanejamentoFrenteTrabalho(
            RepositorioFrenteTrabalho repositorioFrenteTrabalho,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrenteTrabalho comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFrenteTrabalho = repositorioFrenteTrabalho;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarPermissaoPlanejamentoFrenteTrabalho request, CancellationToken cancellationToken)
        {
            var frenteTrabalho = await repositorioFrenteTrabalho.Restaurar(new IdentidadeFrenteTrabalho(request.Identidade), cancellationToken).NoSync();
            // A null restore ends the command with FrenteTrabalhoNaoEncontrada, and nothing is
            // initialized or saved.
            if (frenteTrabalho == null) return Resultado.Evento(new FrenteTrabalhoNaoEncontrada(request.Identidade));
            // The message enum is mapped to the domain PermissaoPlanejamento by member name,
            // case-sensitively (ignoreCase false). A request value whose name has no matching
            // domain member makes Enum.Parse throw ArgumentException before the aggregate is
            // touched.
            var eventos = frenteTrabalho.AlterarPermissaoPlanejamento((PermissaoPlanejamento)Enum.Parse(typeof(PermissaoPlanejamento), request.NovaPermissaoPlanejamento.ToString(), false));
            // An unchanged permission returns an empty result, and no synchronization is created.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;
            // Synchronization is initialized outside the unit of work; only its Salvar joins the
            // shared Context.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin precedes both saves so they use the same Context, and Commit runs only
                // after both saves finish.
                await unitOfWork.Begin().NoSync();
                await repositorioFrenteTrabalho.Salvar(frenteTrabalho, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The identity comes from the restored aggregate, and the permission echoes the
            // request's enum value, not the parsed domain value.
            return Resultado.Evento(new PermissaoPlanejamentoFrenteTrabalhoAlterada(frenteTrabalho.Identidade.Valor, request.NovaPermissaoPlanejamento));
        }
    }
}
