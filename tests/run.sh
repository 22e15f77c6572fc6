#!/usr/bin/env bash
# Runs the tests one class a process: the engine stand-in and the game's singletons live once per process,
# and each class starts from a fresh game as the program does.
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/TexasHoldem.Tests || exit 1
failed=0
for class in $(sed -n 's/^    public class \([A-Za-z]*Tests\).*/\1/p' tests/TexasHoldem.Tests/*.cs); do
    dotnet test tests/TexasHoldem.Tests --no-build --filter "FullyQualifiedName~TexasHoldem.Tests.$class." || failed=1
done
exit $failed
