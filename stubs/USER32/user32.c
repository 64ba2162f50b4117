/* Stand-in for Windows' USER32.dll: SendMessage and PostMessage, the two calls that
   Dotnet.Native imports, deliver a message to the window procedure that the host registered for
   its window handle with RegisterWindowProc (the host stand-in stubs/SlyHost does so; a real host
   gets its window from CreateWindow). PostMessage delivers at once rather than queueing.
   Built by stubs/SlyHost/SlyHost.csproj into bin/libUSER32.so, where Mono finds it for
   "USER32.dll" beside Dotnet.dll. */
#include <stdint.h>

typedef intptr_t (*WindowProc)(intptr_t window, int message, intptr_t wParam, intptr_t lParam);

static intptr_t windows[16];
static WindowProc procedures[16];
static int count;

void RegisterWindowProc(intptr_t window, WindowProc procedure)
{
	int i = 0;
	while (i < count && windows[i] != window)
		i++;
	if (i == 16)
		return;
	windows[i] = window;
	procedures[i] = procedure;
	if (i == count)
		count++;
}

static WindowProc Find(intptr_t window)
{
	for (int i = 0; i < count; i++)
		if (windows[i] == window)
			return procedures[i];
	return 0;
}

intptr_t SendMessage(intptr_t window, int message, intptr_t wParam, intptr_t lParam)
{
	WindowProc procedure = Find(window);
	return procedure ? procedure(window, message, wParam, lParam) : 0;
}

int PostMessage(intptr_t window, int message, intptr_t wParam, intptr_t lParam)
{
	WindowProc procedure = Find(window);
	if (!procedure)
		return 0;
	procedure(window, message, wParam, lParam);
	return 1;
}
