/* Stand-in for the host MAPI32.DLL (Simple MAPI of a Windows mail client), mapped to
 * libmapi32.so by a dllmap in the assembly's .config. MapiSendMail does not hand the message to a
 * mail client: it writes it (originator, recipients, subject, text, attached files) as an .eml
 * file into the outbox folder named by the environment variable MZC_OUTBOX (default: Outbox in
 * the current directory) and returns SUCCESS_SUCCESS. No dialog is shown. Windows paths
 * (backslashes) are taken as paths of this system. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

typedef struct {
	uint32_t ulReserved, ulRecipClass;
	char *lpszName, *lpszAddress;
	uint32_t ulEIDSize;
	void *lpEntryID;
} MapiRecipDesc;

typedef struct {
	uint32_t ulReserved, flFlags, nPosition;
	char *lpszPathName, *lpszFileName;
	void *lpFileType;
} MapiFileDesc;

typedef struct {
	uint32_t ulReserved;
	char *lpszSubject, *lpszNoteText, *lpszMessageType, *lpszDateReceived, *lpszConversationID;
	uint32_t flFlags;
	MapiRecipDesc *lpOriginator;
	uint32_t nRecipCount;
	MapiRecipDesc *lpRecips;
	uint32_t nFileCount;
	MapiFileDesc *lpFiles;
} MapiMessage;

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2
#define MAPI_E_ATTACHMENT_NOT_FOUND 11
#define BOUNDARY "=_mapi32_stand_in_boundary"

static const char *Str(const char *S) { return S ? S : ""; }

/* A Windows path as a path of this system. */
static char *NativePath(const char *S)
{
	char *R = strdup(Str(S)), *P;
	for (P = R; *P; P++) if (*P == '\\') *P = '/';
	return R;
}

/* "Name <address>", or only the part that is given. */
static void WriteRecip(FILE *F, const char *Header, const MapiRecipDesc *R)
{
	const char *Name = Str(R->lpszName), *Addr = Str(R->lpszAddress);
	if (strncmp(Addr, "SMTP:", 5) == 0) Addr += 5;
	fprintf(F, "%s: ", Header);
	if (*Name) fprintf(F, "\"%s\"%s", Name, *Addr ? " " : "");
	if (*Addr) fprintf(F, "<%s>", Addr);
	fprintf(F, "\r\n");
}

static void WriteBase64(FILE *F, FILE *In)
{
	static const char Digits[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
	unsigned char B[57];
	size_t N, I;
	while ((N = fread(B, 1, sizeof B, In)) > 0) {
		for (I = 0; I < N; I += 3) {
			uint32_t V = (uint32_t)B[I] << 16 | (I + 1 < N ? (uint32_t)B[I + 1] << 8 : 0) | (I + 2 < N ? B[I + 2] : 0);
			fputc(Digits[V >> 18 & 63], F);
			fputc(Digits[V >> 12 & 63], F);
			fputc(I + 1 < N ? Digits[V >> 6 & 63] : '=', F);
			fputc(I + 2 < N ? Digits[V & 63] : '=', F);
		}
		fprintf(F, "\r\n");
	}
}

uint32_t MapiSendMail(uintptr_t lhSession, uint32_t ulUIParam, MapiMessage *lpMessage, uint32_t flFlags, uint32_t ulReserved)
{
	static const char *Headers[] = { "From", "To", "Cc", "Bcc" };
	const char *Outbox = getenv("MZC_OUTBOX");
	char Name[4096], Stamp[64];
	time_t Now = time(NULL);
	FILE *F = NULL, *In;
	uint32_t I;
	int N;

	/* Every attachment must be readable before anything is written. */
	for (I = 0; I < lpMessage->nFileCount; I++) {
		char *Path = NativePath(lpMessage->lpFiles[I].lpszPathName);
		In = fopen(Path, "rb");
		free(Path);
		if (!In) return MAPI_E_ATTACHMENT_NOT_FOUND;
		fclose(In);
	}

	if (!Outbox || !*Outbox) Outbox = "Outbox";
	mkdir(Outbox, 0777);
	strftime(Stamp, sizeof Stamp, "%Y%m%d-%H%M%S", localtime(&Now));
	for (N = 0; !F && N < 1000; N++) {
		snprintf(Name, sizeof Name, "%s/%s-%d-%d.eml", Outbox, Stamp, (int)getpid(), N);
		F = fopen(Name, "wbx");
	}
	if (!F) return MAPI_E_FAILURE;

	if (lpMessage->lpOriginator) WriteRecip(F, "From", lpMessage->lpOriginator);
	for (I = 0; I < lpMessage->nRecipCount; I++)
		if (lpMessage->lpRecips[I].ulRecipClass >= 1 && lpMessage->lpRecips[I].ulRecipClass <= 3)
			WriteRecip(F, Headers[lpMessage->lpRecips[I].ulRecipClass], &lpMessage->lpRecips[I]);
	strftime(Stamp, sizeof Stamp, "%a, %d %b %Y %H:%M:%S %z", localtime(&Now));
	fprintf(F, "Subject: %s\r\nDate: %s\r\nMIME-Version: 1.0\r\n", Str(lpMessage->lpszSubject), Stamp);
	fprintf(F, "Content-Type: multipart/mixed; boundary=\"" BOUNDARY "\"\r\n\r\n");
	fprintf(F, "--" BOUNDARY "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Transfer-Encoding: 8bit\r\n\r\n");
	fprintf(F, "%s\r\n", Str(lpMessage->lpszNoteText));
	for (I = 0; I < lpMessage->nFileCount; I++) {
		MapiFileDesc *D = &lpMessage->lpFiles[I];
		char *Path = NativePath(D->lpszPathName);
		const char *Base = D->lpszFileName && *D->lpszFileName ? D->lpszFileName : (strrchr(Path, '/') ? strrchr(Path, '/') + 1 : Path);
		fprintf(F, "--" BOUNDARY "\r\nContent-Type: application/octet-stream; name=\"%s\"\r\n", Base);
		fprintf(F, "Content-Transfer-Encoding: base64\r\nContent-Disposition: attachment; filename=\"%s\"\r\n\r\n", Base);
		In = fopen(Path, "rb");
		free(Path);
		if (!In) { fclose(F); remove(Name); return MAPI_E_ATTACHMENT_NOT_FOUND; }
		WriteBase64(F, In);
		fclose(In);
	}
	fprintf(F, "--" BOUNDARY "--\r\n");
	return fclose(F) == 0 ? SUCCESS_SUCCESS : MAPI_E_FAILURE;
}
