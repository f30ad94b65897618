/* Stand-in for the host shell32.dll's ShellExecute (the Windows shell), mapped to libshell32.so by
 * a dllmap in the assembly's .config. The shell is not rebuilt: the file or address is handed to
 * xdg-open where it is installed; otherwise the request is appended to ShellExecute.log in the
 * current directory. It returns 42, a value above 32, which Windows gives for success. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <sys/wait.h>
#include <unistd.h>

static const char *text(const char *s) { return s ? s : ""; }

static int have_xdg_open(void)
{
	const char *path = getenv("PATH");
	char buf[4096];
	while (path && *path) {
		const char *end = strchr(path, ':');
		size_t len = end ? (size_t)(end - path) : strlen(path);
		snprintf(buf, sizeof buf, "%.*s/xdg-open", (int)len, path);
		if (access(buf, X_OK) == 0)
			return 1;
		path = end ? end + 1 : NULL;
	}
	return 0;
}

void *ShellExecute(void *hwnd, const char *operation, const char *file, const char *parameters,
	const char *directory, int show)
{
	if (have_xdg_open()) {
		pid_t pid = fork();
		if (pid == 0) {
			/* a grandchild runs xdg-open, so nothing waits for it and no zombie is left */
			if (fork() == 0) {
				execlp("xdg-open", "xdg-open", text(file), (char *)NULL);
				_exit(127);
			}
			_exit(0);
		}
		if (pid > 0) {
			int status;
			waitpid(pid, &status, 0);
			return (void *)42;
		}
	}
	FILE *log = fopen("ShellExecute.log", "a");
	if (log) {
		time_t now = time(NULL);
		char stamp[32];
		strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
		fprintf(log, "%s\t%s\t%s\t%s\t%s\t%d\n", stamp, text(operation), text(file), text(parameters), text(directory), show);
		fclose(log);
	}
	return (void *)42;
}
