/*
 * Renames a company. The handler restores the aggregate and applies the new name to it in memory.
 * It stops with no events if the name is unchanged, and with a conflict event if another company
 * already uses the name. When the rename is accepted, synchronization records are prepared and
 * saved with the company in one unit of work, and a name-changed event is returned. The failure
 * paths return before anything is persisted.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Empresas
{
    internal sealed class CasoUsoAlterarNomeEmpresa : CommandHandler<AlterarNomeEmpresa>
    {
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEmpresa comandosSincronizacao;
        private readonly Domain.Application.UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeEmpresa(
            RepositorioEmpresa repositorioEmpresa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEmpresa comandosSincronizacao,
            Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEmpresa = repositorioEmpresa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeEmpresa request, CancellationToken cancellationToken)
        {
            var empresa = await repositorioEmpresa.Restaurar(new IdentidadeEmpresa(request.Identidade), cancellationToken).NoSync();
            if (empresa == null)
                return Resultado.Evento(new EmpresaNaoEncontrada(request.Identidade));

            var nomeEntidade = new NomeEntidade(request.NovoNome);
            // AlterarNome changes only the restored in-memory aggregate; nothing is stored until
            // Salvar below, so an early return discards the change.
            var eventos = empresa.AlterarNome(nomeEntidade);
            // Because this check runs before the uniqueness lookup, renaming a company to its own
            // current name yields no events instead of a conflict with itself.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            var nomeFoiEncontrado = await repositorioEmpresa.NomeExiste(nomeEntidade, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeEmpresaJaExiste(nomeEntidade.Valor));

            // Synchronization is prepared outside the unit of work, but its records are saved
            // inside it, so they commit together with the renamed company.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioEmpresa.Salvar(empresa, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The success event echoes request.NovoNome as sent, while the conflict event above
            // carries nomeEntidade.Valor.
            return Resultado.Evento(new NomeEmpresaAlterado(request.Identidade, request.NovoNome));
        }
    }
}
