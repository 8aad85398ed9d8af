/* Stand-in for Windows' user32.dll off Windows: there is no active window, so a null handle. */
void *GetActiveWindow(void)
{
    return 0;
}
