/*
 * Sets or removes a company's stored image. The handler first confirms that the company exists,
 * and otherwise returns a not-found event. An empty request image means removal. Otherwise the
 * image's metadata is read and checked against minimum dimensions and a maximum size. A valid
 * image is then written under a path derived from the company identity. The repository is used
 * only for the existence check: the aggregate is neither loaded nor saved here, and no unit of
 * work is opened.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Empresas
{
    internal sealed class CasoUsoAlterarImagemEmpresa : CommandHandler<AlterarImagemEmpresa>
    {
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly ServicoImagem servicoImagem;

        public CasoUsoAlterarImagemEmpresa(
            RepositorioEmpresa repositorioEmpresa,
            ServicoImagem servicoImagem)
        {
            this.repositorioEmpresa = repositorioEmpresa;
            this.servicoImagem = servicoImagem;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarImagemEmpresa request, CancellationToken cancellationToken)
        {
            var empresaExiste = await repositorioEmpresa.Existe(new IdentidadeEmpresa(request.Identidade), cancellationToken).NoSync();
            if (!empresaExiste)
                return Resultado.Evento(new EmpresaNaoEncontrada(request.Identidade));

            // An empty array, or one left at its default value, is taken as a request to delete
            // the image.
            return request.Imagem.IsDefaultOrEmpty ? RemoverImagem(request) : AlterarImagem(request);
        }

        private IEnumerable<EventMessage> AlterarImagem(AlterarImagemEmpresa request)
        {
            var metadados = this.servicoImagem.ObterMetadados(request.Imagem.ToArray());

            // The checks run in order and stop at the first failure, so an image of 5 by 5 pixels
            // reports only the height error; each side needs at least 10 pixels.
            if (metadados.Altura < 10)
                return Resultado.Evento(new ImagemEmpresaInvalida(request.Identidade, Strings.EmpresaImagemAlturaInvalida));
            if (metadados.Largura < 10)
                return Resultado.Evento(new ImagemEmpresaInvalida(request.Identidade, Strings.EmpresaImagemLarguraInvalida));
            // 2097152 is 2 × 1024 × 1024 bytes, and an image of exactly that size still passes.
            if (metadados.Tamanho > 2097152)
                return Resultado.Evento(new ImagemEmpresaInvalida(request.Identidade, Strings.EmpresaImagemTamanhoInvalido));

            // The path always ends in .jpg, whatever format the bytes are in, and it is the same
            // path RemoverImagem deletes.
            servicoImagem.SalvarImagem($"empresa/{request.Identidade}.jpg", request.Imagem.ToArray());
            return Resultado.Evento(new ImagemEmpresaAlterado(request.Identidade, metadados.Largura, metadados.Altura, metadados.Tamanho));
        }

        private IEnumerable<EventMessage> RemoverImagem(AlterarImagemEmpresa request)
        {
            // Deletion is requested without first checking whether an image was ever stored for
            // this company.
            servicoImagem.RemoverImagem($"empresa/{request.Identidade}.jpg");
            return Resultado.Evento(new ImagemEmpresaRemovida(request.Identidade));
        }
    }
}
