/*
 * Stand-in for Windows' winmm.dll, built as libwinmm.so: only the two MCI string functions that
 * MMS.MCI calls. There is no sound device here, so "play" writes one line to stderr naming the
 * file it stands for; open, play, pause and close otherwise keep and check their aliases as MCI
 * does, and return MCI's error codes.
 */
#include <stdio.h>
#include <string.h>

#define MCIERR_UNRECOGNIZED_COMMAND 261
#define MCIERR_INVALID_DEVICE_NAME  263
#define MCIERR_OUT_OF_MEMORY        264
#define MCIERR_FILE_NOT_FOUND       275
#define MCIERR_DUPLICATE_ALIAS      289

#define MAX_DEVICES 32

static struct { char strAlias[256]; char strFile[1024]; } devices[MAX_DEVICES];

static int FindDevice(const char *strAlias)
{
	int i;
	for (i = 0; i < MAX_DEVICES; i++)
		if (devices[i].strAlias[0] != '\0' && strcmp(devices[i].strAlias, strAlias) == 0)
			return i;
	return -1;
}

/* open "<file>" type <type> alias <alias> */
static int Open(const char *strArgs)
{
	char strFile[1024] = "", strAlias[256] = "";
	const char *pAlias;
	FILE *f;
	int i;

	if (sscanf(strArgs, " \"%1023[^\"]\"", strFile) != 1 && sscanf(strArgs, " %1023s", strFile) != 1)
		return MCIERR_FILE_NOT_FOUND;
	pAlias = strstr(strArgs, " alias ");
	if (pAlias == NULL || sscanf(pAlias + 7, " %255s", strAlias) != 1)
		strcpy(strAlias, strFile);

	f = fopen(strFile, "rb");
	if (f == NULL)
		return MCIERR_FILE_NOT_FOUND;
	fclose(f);
	if (FindDevice(strAlias) >= 0)
		return MCIERR_DUPLICATE_ALIAS;
	for (i = 0; i < MAX_DEVICES; i++)
		if (devices[i].strAlias[0] == '\0')
		{
			strcpy(devices[i].strAlias, strAlias);
			strcpy(devices[i].strFile, strFile);
			return 0;
		}
	return MCIERR_OUT_OF_MEMORY;
}

int mciSendString(const char *strCommand, char *strResult, int nResultBufferSize, int hwndCallback)
{
	char strVerb[32] = "", strAlias[256] = "";
	int nDevice;

	if (strResult != NULL && nResultBufferSize > 0)
		strResult[0] = '\0';
	if (strCommand == NULL || sscanf(strCommand, " %31s", strVerb) != 1)
		return MCIERR_UNRECOGNIZED_COMMAND;
	if (strcmp(strVerb, "open") == 0)
		return Open(strstr(strCommand, "open") + 4);
	if (strcmp(strVerb, "play") != 0 && strcmp(strVerb, "pause") != 0 && strcmp(strVerb, "close") != 0)
		return MCIERR_UNRECOGNIZED_COMMAND;

	sscanf(strstr(strCommand, strVerb) + strlen(strVerb), " %255s", strAlias);
	nDevice = FindDevice(strAlias);
	if (nDevice < 0)
		return MCIERR_INVALID_DEVICE_NAME;
	if (strcmp(strVerb, "play") == 0)
	{
		fprintf(stderr, "winmm stand-in: play %s\n", devices[nDevice].strFile);
		fflush(stderr);
	}
	else if (strcmp(strVerb, "close") == 0)
		devices[nDevice].strAlias[0] = '\0';
	return 0;
}

int mciGetErrorString(int nErrorCode, char *strError, int nErrorBufferSize)
{
	const char *strText;
	switch (nErrorCode)
	{
		case 0:                           strText = "The specified command was carried out."; break;
		case MCIERR_UNRECOGNIZED_COMMAND: strText = "Unknown command."; break;
		case MCIERR_INVALID_DEVICE_NAME:  strText = "The specified device is not open or is not known."; break;
		case MCIERR_OUT_OF_MEMORY:        strText = "Too many devices are open."; break;
		case MCIERR_FILE_NOT_FOUND:       strText = "The specified file cannot be found."; break;
		case MCIERR_DUPLICATE_ALIAS:      strText = "The specified alias is already in use."; break;
		default:                          strText = NULL; break;
	}
	if (strError == NULL || nErrorBufferSize <= 0)
		return 0;
	snprintf(strError, nErrorBufferSize, "%s", strText != NULL ? strText : "");
	return strText != NULL;
}
