/*
 * Handles the deregistration of a company. Handle restores the company and returns a refusal event
 * when the company is missing or when a bus query counts any references to it. It then clears the
 * company's image through another command, and finally removes the company and saves the
 * synchronization built from the request in one unit of work. The two private helpers wrap the bus
 * calls for the reference count and the image change.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Empresas
{
    internal sealed class CasoUsoDescadastrarEmpresa : CommandHandler<DescadastrarEmpresa>
    {
        private readonly Bus bus;
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEmpresa comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarEmpresa(
            Bus bus,
            RepositorioEmpresa repositorioEmpresa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEmpresa comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioEmpresa = repositorioEmpresa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarEmpresa request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeEmpresa(request.Identidade);
            var empresa = await repositorioEmpresa.Restaurar(identidade, cancellationToken).NoSync();

            if (empresa == null)
                return Resultado.Evento(new EmpresaNaoEncontrada(request.Identidade));

            // The reference sum comes from a separate query. With a Total of 3 the handler returns
            // the refusal below and changes nothing; only a Total of 0 or less lets removal
            // proceed.
            var referenciasEmpresa = await CalcularReferenciasEmpresa(identidade, cancellationToken).NoSync();
            if (referenciasEmpresa.Total > 0)
            {
                return Resultado.Evento(new NaoPermitidoDescadastrarEmpresaComSubordinados(identidade.Valor));
            }

            // Clearing the image happens before the removal, while AlterarImagemEmpresa still finds
            // the company, and outside the transaction; an empty image is sent as the new value.
            await RemoverImagem(identidade, cancellationToken).NoSync();

            // Synchronization commands are built only after both refusal checks pass and the image
            // request has been sent.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Remover takes the restored instance, not just the identity, inside the same
                // transaction that saves the synchronization; Commit runs only after both
                // complete.
                await repositorioEmpresa.Remover(empresa, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new EmpresaDescadastrada(request.Identidade));
        }

        private Task<SomaReferenciasEmpresa> CalcularReferenciasEmpresa(IdentidadeEmpresa identidade, CancellationToken cancellationToken)
        {
            // Send hands the SomaReferenciasEmpresa result straight back to Handle, which reads
            // only its Total.
            return bus.Send(new ObterSomaReferenciasEmpresa(identidade.Valor), cancellationToken);
        }

        private Task RemoverImagem(IdentidadeEmpresa identidade, CancellationToken cancellationToken)
        {
            // The Task is returned without being awaited here. Handle awaits it but ignores any
            // events the command produces, so the result holds only EmpresaDescadastrada or a
            // refusal.
            return bus.Send(new AlterarImagemEmpresa(identidade.Valor, default), cancellationToken);
        }
    }
}
