/*
 * Handles the command that changes a person's contact data. It builds the address, email and phone
 * values from the request and returns an error event for a phone that cannot be parsed. It then
 * restores the person and applies all four changes. If every change reports no alteration it
 * returns no event; otherwise it saves the person and a synchronization session in one unit of
 * work and returns an event with the resulting contact values.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Pessoas
{
    internal sealed class CasoUsoAlterarContatoPessoa : CommandHandler<AlterarContatoPessoa>
    {
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoPessoa comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarContatoPessoa(RepositorioPessoa repositorioPessoa, Sincronizador sincronizador, ProvedorComandosSincronizacaoPessoa comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarContatoPessoa request, CancellationToken cancellationToken)
        {
            var endereco = EnderecoSimplificado.Construir(request.Pais, request.Estado, request.Cidade);
            // A null email in the request stays null and is passed to AlterarEmail as is; only a
            // non-null string is wrapped in Email.
            var email = request.Email is not null ? new Email(request.Email) : null;

            NumeroTelefone telefonePrincipal = null;
            // Phones are parsed before the person is loaded, so a malformed number returns
            // NumeroDeTelefoneInvalido without reaching the repository. A null phone skips parsing
            // and stays null. The principal phone is checked first, so when both are malformed
            // only the principal one is reported.
            if (request.TelefonePrincipal is not null && !NumeroTelefone.TentarInterpretar(request.TelefonePrincipal, out telefonePrincipal))
                return Resultado.Evento(new NumeroDeTelefoneInvalido(request.TelefonePrincipal));

            NumeroTelefone telefoneSecundario = null;
            if (request.TelefoneSecundario is not null && !NumeroTelefone.TentarInterpretar(request.TelefoneSecundario, out telefoneSecundario))
                return Resultado.Evento(new NumeroDeTelefoneInvalido(request.TelefoneSecundario));

            var identidade = new IdentidadePessoa(request.Identidade);
            Pessoa pessoa = await repositorioPessoa.Restaurar(identidade, cancellationToken).NoSync();
            // A missing person is reported as an event and not as an exception.
            if (pessoa == null)
                return Resultado.Evento(new PessoaNaoEncontrada(request.Identidade));

            // The flag starts true and is ANDed with each change's result. The non-short-circuit
            // &= makes all four Alterar calls run. Example: only the address changes, so true &
            // false & true & true = false and the person is saved.
            bool nenhumaAlteracaoFoiRealizada = true;
            nenhumaAlteracaoFoiRealizada &= pessoa.AlterarEndereco(endereco).ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>();
            nenhumaAlteracaoFoiRealizada &= pessoa.AlterarEmail(email).ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>();
            nenhumaAlteracaoFoiRealizada &= pessoa.AlterarTelefonePrincipal(telefonePrincipal).ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>();
            nenhumaAlteracaoFoiRealizada &= pessoa.AlterarTelefoneSecundario(telefoneSecundario).ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>();
            if (nenhumaAlteracaoFoiRealizada)
                return Resultado.NenhumEvento;

            // The session is created from the request before the unit of work opens. It is saved
            // in the same context, so both writes share one Commit.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioPessoa.Salvar(pessoa, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // Values are read from the person after the changes. Null-conditional access turns an
            // absent address, email or phone into null fields.
            return Resultado.Evento(new ContatoPessoaAlterado(
                pessoa.Identidade.Valor,
                pessoa.Endereco?.Pais, pessoa.Endereco?.Estado, pessoa.Endereco?.Cidade,
                pessoa.Email?.Address, pessoa.TelefonePrincipal?.ToString(), pessoa.TelefoneSecundario?.ToString()));
        }
    }
}
