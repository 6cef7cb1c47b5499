/*
 * Handles removing a person from a company's list of responsible people. Handle restores the
 * company, confirms the person exists without loading it, and lets the aggregate remove the
 * responsibility. It then persists the company together with synchronization commands from the
 * request in one unit of work. A missing company, a missing person and a no-change outcome each
 * end the handler early without saving.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Empresas
{
    internal sealed class CasoUsoRemoverResponsavelEmpresa : CommandHandler<RemoverResponsavelEmpresa>
    {
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEmpresa comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoRemoverResponsavelEmpresa(
            RepositorioEmpresa repositorioEmpresa,
            RepositorioPessoa repositorioPessoa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEmpresa comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(RemoverResponsavelEmpresa request, CancellationToken cancellationToken)
        {
            var empresa = await repositorioEmpresa.Restaurar(new IdentidadeEmpresa(request.IdentidadeEmpresa), cancellationToken).NoSync();

            // The company is checked first, so when both the company and the person are missing,
            // only EmpresaNaoEncontrada is returned.
            if (empresa == null)
                return Resultado.Evento(new EmpresaNaoEncontrada(request.IdentidadeEmpresa));

            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            // Existe answers only whether the person is stored; the person aggregate itself is not
            // needed to remove the link.
            var pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();

            if (!pessoaExiste)
                return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            var eventos = empresa.RemoverResponsavel(identidadePessoa);
            // When the aggregate reports no change, the handler returns no events, and neither the
            // company nor a synchronization is saved.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Synchronization is initialized outside the unit of work; only its Salvar call joins
            // the transaction, after the company save, and Commit follows both.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioEmpresa.Salvar(empresa, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The returned event is built from the request's identities, not from the events the
            // aggregate produced.
            return Resultado.Evento(new ResponsavelEmpresaRemovido(request.IdentidadeEmpresa, request.IdentidadePessoa));
        }
    }
}
