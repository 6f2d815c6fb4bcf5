/*
 * Stand-in for the Windows API calls that the program imports and Mono does not have:
 *   kernel32.dll GetPrivateProfileString, WritePrivateProfileString  (src/IxneVan/DAO/INIFile.cs)
 *   user32.dll   FindWindow, SendMessage                           (src/IxneVan/DAO/AutoClosingMessageBox.cs)
 * src/IxneVan/IxneVan.csproj builds it with gcc into libwinapi.so beside IxneVan.exe, and the dllmap entries in
 * src/IxneVan/App.config (IxneVan.exe.config) point exactly those four entries here. The names exported are the
 * plain ones: Mono looks for the plain name before the "A"-suffixed one.
 *
 * Profile files: "[section]" lines and "key=value" lines; section and key names match without regard to case,
 * blanks around names and values are ignored. Strings come as UTF-8 (Mono's Ansi marshalling on Linux).
 * Paths: a drive prefix ("C:") is dropped and every '\' becomes '/', so "C:\Pasta\Arquivo.ini"
 * is /Pasta/Arquivo.ini; any other path is used as given. Like Windows, writing creates the
 * file but not its folder.
 * There are no windows here: FindWindow finds none (returns 0) and SendMessage returns 0.
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define TAM 4096

static void caminho(const char *arquivo, char *saida)
{
    char *c;
    if (isalpha((unsigned char)arquivo[0]) && arquivo[1] == ':')
        arquivo += 2;
    snprintf(saida, TAM, "%s", arquivo);
    for (c = saida; *c; c++)
        if (*c == '\\')
            *c = '/';
}

static char *apara(char *s)
{
    char *fim;
    while (isspace((unsigned char)*s))
        s++;
    fim = s + strlen(s);
    while (fim > s && isspace((unsigned char)fim[-1]))
        *--fim = '\0';
    return s;
}

/* "[nome]": devolve o nome (dentro de linha, que é alterada); senão NULL. */
static char *secao(char *linha)
{
    char *s = apara(linha), *fim;
    if (*s != '[' || !(fim = strchr(s, ']')))
        return NULL;
    *fim = '\0';
    return apara(s + 1);
}

/* "chave=valor" com a chave pedida: devolve o valor (dentro de linha, que é alterada); senão NULL. */
static char *valor(char *linha, const char *chave)
{
    char *igual = strchr(linha, '=');
    if (!igual)
        return NULL;
    *igual = '\0';
    return strcasecmp(apara(linha), chave) ? NULL : apara(igual + 1);
}

int GetPrivateProfileString(const char *sec, const char *chave, const char *padrao, char *buffer, int tamanho,
                            const char *arquivo)
{
    char nome[TAM], linha[TAM], *s, *achado = NULL;
    FILE *f = NULL;
    int dentro = 0, n;

    if (!buffer || tamanho <= 0)
        return 0;
    if (sec && chave && arquivo) {
        caminho(arquivo, nome);
        f = fopen(nome, "r");
    }
    while (f && !achado && fgets(linha, sizeof linha, f)) {
        if ((s = secao(linha)))
            dentro = !strcasecmp(s, sec);
        else if (dentro)
            achado = valor(linha, chave);
    }
    if (!achado)
        achado = padrao ? (char *)padrao : "";
    n = strlen(achado);
    if (n > tamanho - 1)
        n = tamanho - 1;
    memcpy(buffer, achado, n);
    buffer[n] = '\0';
    if (f)
        fclose(f);
    return n;
}

int WritePrivateProfileString(const char *sec, const char *chave, const char *val, const char *arquivo)
{
    char nome[TAM], copia[TAM], *texto = NULL, *linha, *fim, *s;
    long tam = 0;
    int dentro = 0, feito = !val, quebra = 1;
    FILE *f;

    if (!sec || !chave || !arquivo)
        return 0;
    caminho(arquivo, nome);
    if ((f = fopen(nome, "r"))) {
        fseek(f, 0, SEEK_END);
        tam = ftell(f);
        rewind(f);
        texto = malloc(tam + 1);
        tam = fread(texto, 1, tam, f);
        texto[tam] = '\0';
        fclose(f);
    }
    if (!(f = fopen(nome, "w"))) {
        free(texto);
        return 0;
    }
    for (linha = texto; linha && *linha; linha = fim) {
        fim = strchr(linha, '\n');
        fim = fim ? fim + 1 : linha + strlen(linha);
        snprintf(copia, sizeof copia, "%.*s", (int)(fim - linha), linha);
        if ((s = secao(copia))) {
            if (dentro && !feito) {
                fprintf(f, "%s=%s\n", chave, val);
                feito = 1;
            }
            dentro = !strcasecmp(s, sec);
        } else if (dentro && valor(copia, chave)) {
            if (val && !feito)
                fprintf(f, "%s=%s\n", chave, val);
            feito = 1;
            continue;
        }
        fwrite(linha, 1, fim - linha, f);
        quebra = fim[-1] == '\n';
    }
    if (!feito) {
        if (!quebra)
            fputc('\n', f);
        if (!dentro)
            fprintf(f, "[%s]\n", sec);
        fprintf(f, "%s=%s\n", chave, val);
    }
    fclose(f);
    free(texto);
    return 1;
}

void *FindWindow(const char *classe, const char *titulo)
{
    return NULL;
}

intptr_t SendMessage(void *janela, unsigned int mensagem, void *wparam, void *lparam)
{
    return 0;
}
