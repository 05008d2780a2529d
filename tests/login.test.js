// Drives the sign-in page, served by start.sh, in Debian's headless Chromium against the real MariaDB.
const { test, before, after } = require('node:test');
const assert = require('node:assert');
const { execFileSync } = require('node:child_process');
const { chromium } = require('playwright-core');

const base = `http://127.0.0.1:${process.env.PORT || 8080}`;
const sql = (q) => execFileSync('mariadb', ['sbm', '-e', q]);
const users = { 1: '/AdminPages/Processchange.aspx?OP=MAINMENU', 4: '/Masters/Master/CorporateMaster.aspx',
  10: '/Masters/Master/SysMappingF.aspx?OP=ADMINDIV', 3: '/AdminPages/Processchange.aspx?OP=MAINMENU' };
let browser;

before(async () => {
  sql("DELETE FROM USER_MST WHERE USER_CODE LIKE 'T%'");
  for (const type of Object.keys(users)) sql(`INSERT INTO USER_MST VALUES ('T${type}', 'test${type}', 'pass${type}', ${type}, 'U${type}', 'M${type}')`);
  browser = await chromium.launch({ executablePath: '/usr/bin/chromium', args: ['--no-sandbox', '--disable-gpu',
    '--disable-background-networking', '--disable-component-update', '--disable-sync', '--no-first-run'] });
});
after(async () => {
  await browser?.close();
  sql("DELETE FROM USER_MST WHERE USER_CODE LIKE 'T%'");
});

async function open() {
  const page = await browser.newPage();
  page.setDefaultTimeout(10000);
  await page.goto(`${base}/Login.aspx`);
  return page;
}

async function signIn(name, pass, page) {
  page = page || await open();
  await page.fill('#txtUserName', name);
  await page.fill('#txtUserPass', pass);
  await Promise.all([page.waitForNavigation(), page.click('#cmdLogin')]);
  return page;
}

test('the page shows its User Name and Password fields styled by bootstrap', async () => {
  const page = await open();
  for (const id of ['#txtUserName', '#txtUserPass']) {
    assert.ok(await page.isVisible(id));
    assert.strictEqual(await page.$eval(id, (e) => getComputedStyle(e).display), 'block');
  }
  assert.match(await page.textContent('body'), /User Name[\s\S]*Password/);
});

test('signing in sends each user type to its start page', async () => {
  for (const [type, path] of Object.entries(users)) {
    const page = await signIn(`test${type}`, `pass${type}`);
    assert.strictEqual(page.url(), base + path, `USERTYPE ${type}`);
  }
});

test('signing in starts a new session, not the one the page was opened with', async () => {
  const page = await open();
  const session = async () => (await page.context().cookies()).find((c) => c.name === 'ASP.NET_SessionId')?.value;
  const opened = await session();
  await signIn('test1', 'pass1', page);
  const signedIn = await session();
  assert.ok(signedIn);
  assert.notStrictEqual(signedIn, opened);
});

test('credentials are trimmed before the check', async () => {
  const page = await signIn(' test4 ', ' pass4 ');
  assert.strictEqual(page.url(), base + users[4]);
});

test('a wrong password stays on the page with a message', async () => {
  const page = await signIn('test1', 'wrong');
  assert.strictEqual(page.url(), `${base}/Login.aspx`);
  assert.strictEqual(await page.textContent('#lblMsg'), 'Please Check User Name/Password');
});

test('a database failure shows the data layer message', async () => {
  sql('RENAME TABLE USER_MST TO USER_MST_OFF');
  try {
    const page = await signIn('test1', 'pass1');
    assert.match(await page.textContent('#lblMsg'), /USER_MST' doesn't exist/);
  } finally {
    sql('RENAME TABLE USER_MST_OFF TO USER_MST');
  }
});
