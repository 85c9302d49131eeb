using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Xunit;

namespace Program.Tests.WelvidexOpentree
{
    // The container is built as InitialiseIocContainer builds it: Welvidex.Opentree.Core first,
    // then the assembly that holds the units of work (here this one).
    public class UnitOfWorkTests
    {
        private static IContainer Build()
        {
            var builder = new ContainerBuilder();
            builder.ScanAssembly(typeof(IUnitOfWork).Assembly);
            builder.ScanAssembly(typeof(UnitOfWorkTests).Assembly);
            return builder.Build();
        }

        [Fact]
        public async Task Run_ThroughAggregateService_CommitsTheUnitOfWorksCommands()
        {
            using var container = Build();
            var ioc = container.Resolve<ISaveNoteAggregateService>();
            var log = new List<string>();

            var result = await ioc.SaveNoteUow(new SaveNoteUowInput(log, fail: false)).Run();

            Assert.Equal(1, result);
            Assert.Equal(new[] { "execute", "commit" }, log);
        }

        [Fact]
        public async Task Run_WhenTheUnitOfWorkFails_RollsBackAndRethrows()
        {
            using var container = Build();
            var ioc = container.Resolve<ISaveNoteAggregateService>();
            var log = new List<string>();

            await Assert.ThrowsAsync<InvalidOperationException>(() => ioc.DeleteNoteUow(new SaveNoteUowInput(log, fail: true)).Run());

            Assert.Equal(new[] { "execute", "rollback" }, log);
        }
    }

    public class SaveNoteUowInput
    {
        public SaveNoteUowInput(List<string> log, bool fail)
        {
            Log = log;
            Fail = fail;
        }

        public List<string> Log { get; }

        public bool Fail { get; }
    }

    public interface ISaveNoteUow : IUnitOfWork<int>
    {
    }

    public interface IDeleteNoteUow : IUnitOfWork
    {
    }

    public interface INoteCommand : ITransactionalCommand
    {
    }

    [IocAggregateService]
    public interface ISaveNoteAggregateService
    {
        Func<SaveNoteUowInput, Owned<ISaveNoteUow>> SaveNoteUow { get; set; }

        Func<SaveNoteUowInput, Owned<IDeleteNoteUow>> DeleteNoteUow { get; set; }

        Func<SaveNoteUowInput, INoteCommand> NoteCommand { get; set; }

        IGenericCommandTransactionProvider Transaction { get; set; }
    }

    [IocType]
    public class SaveNoteUow : ISaveNoteUow, IDeleteNoteUow
    {
        private readonly ISaveNoteAggregateService _ioc;
        private readonly SaveNoteUowInput _input;

        public SaveNoteUow(ISaveNoteAggregateService ioc, SaveNoteUowInput input)
        {
            _ioc = ioc;
            _input = input;
        }

        public async Task<int> Run()
        {
            await Execute();
            return 1;
        }

        async Task IUnitOfWork.Run() => await Execute();

        private async Task Execute()
        {
            var command = _ioc.NoteCommand(_input);
            await command.Execute();
            _ioc.Transaction.AddGenericTransactionalCommand(command);
            if (_input.Fail)
            {
                throw new InvalidOperationException();
            }
        }
    }

    [IocType]
    public class NoteCommand : INoteCommand
    {
        private readonly SaveNoteUowInput _input;

        public NoteCommand(SaveNoteUowInput input)
        {
            _input = input;
        }

        public Task Execute()
        {
            _input.Log.Add("execute");
            return Task.CompletedTask;
        }

        public Task Commit()
        {
            _input.Log.Add("commit");
            return Task.CompletedTask;
        }

        public Task Rollback()
        {
            _input.Log.Add("rollback");
            return Task.CompletedTask;
        }
    }
}
