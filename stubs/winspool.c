/*
 * A device stand-in for the Windows print spooler and printer (winspool.drv), which
 * can't run here. It exports just the functions that WindowsPrinter imports.
 * OpenPrinterA fails for an empty name; each document is written to
 * $PRINTER_SPOOL/<printer name>.prn (the current folder when unset), replacing the last.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { char *pDocName, *pOutputFile, *pDatatype; } DOC_INFO_1;
typedef struct { char *name; FILE *file; } PRINTER;

int OpenPrinterA(const char *name, PRINTER **printer, void *defaults) {
	if (name == NULL || *name == '\0') return 0;
	*printer = calloc(1, sizeof(PRINTER));
	(*printer)->name = strdup(name);
	return 1;
}

int StartDocPrinterA(PRINTER *printer, int level, DOC_INFO_1 *doc) {
	const char *spool = getenv("PRINTER_SPOOL");
	char path[4096];
	snprintf(path, sizeof path, "%s/%s.prn", spool ? spool : ".", printer->name);
	printer->file = fopen(path, "wb");
	return printer->file != NULL;
}

int StartPagePrinter(PRINTER *printer) { return 1; }

int WritePrinter(PRINTER *printer, const void *data, int size, int *written) {
	if (printer->file == NULL) return 0;
	*written = (int) fwrite(data, 1, size, printer->file);
	return *written == size;
}

int EndPagePrinter(PRINTER *printer) { return 1; }

int EndDocPrinter(PRINTER *printer) {
	if (printer->file != NULL) fclose(printer->file);
	printer->file = NULL;
	return 1;
}

int ClosePrinter(PRINTER *printer) {
	free(printer->name);
	free(printer);
	return 1;
}
