// whether the UI runs in evaluation mode (the build shown for a store's review)
public static class UIEvaluation
{
    public static bool EvaluationMode;
}
