/*
 * Changes a company's country, state and city. It builds the new address from the request,
 * restores the company aggregate and applies the change to it. If the aggregate reports that
 * nothing changed, it returns no events and writes nothing. Otherwise it prepares synchronization
 * records and saves them together with the company in one unit of work. It then replies with a
 * single event that carries the address as the aggregate now holds it.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Empresas
{
    internal sealed class CasoUsoAlterarContatoEmpresa : CommandHandler<AlterarContatoEmpresa>
    {
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEmpresa comandosSincronizacao;
        private readonly Domain.Application.UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarContatoEmpresa(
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

        public async Task<IEnumerable<EventMessage>> Handle(AlterarContatoEmpresa request, CancellationToken cancellationToken)
        {
            // The address is built from the request fields before the lookup, so it is constructed
            // even when the company is then not found.
            var endereco = EnderecoSimplificado.Construir(request.Pais, request.Estado, request.Cidade);

            var empresa = await repositorioEmpresa.Restaurar(new IdentidadeEmpresa(request.Identidade), cancellationToken).NoSync();
            if (empresa == null)
                return Resultado.Evento(new EmpresaNaoEncontrada(request.Identidade));

            var eventos = empresa.AlterarEndereco(endereco);
            // Apart from this check, the aggregate's events are not returned; the reply is built
            // separately at the end.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Synchronization is prepared before the unit of work opens, and its records are saved
            // inside it next to the company, so one Commit covers both; an exception in either
            // save means Commit is never reached.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioEmpresa.Salvar(empresa, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // Values are read back from the aggregate rather than the request, and the
            // null-conditional leaves them null when the company holds no address.
            return Resultado.Evento(new ContatoEmpresaAlterado(empresa.Identidade.Valor, empresa.Endereco?.Pais, empresa.Endereco?.Estado, empresa.Endereco?.Cidade));
        }
    }
}
